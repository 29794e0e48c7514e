/*
 * Serializable holders that let Unity edit a model's scale, type and GameObject, wrapped per
 * static map item.
 */
using UnityEngine;
using System;

// 3Dモデルクラス(3Dオブジェ毎に管理)
[System.Serializable]
public class Model3DClass
{
	public float		scale;	// モデルのスケール
	public MODEL_TYPE	type;	// オブジェクトのタイプ
	public GameObject	model;	// Model
}

// 静的マップデータ(マップ上で動かさないモノ用)
[System.Serializable]
public class MapClass
{
	public Model3DClass	modelObj;
}
