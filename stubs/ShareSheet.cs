// Stand-in for the phone's share sheet: prints "[share] …" with the text and the picture's size;
// the post succeeds online and fails offline, answered on a later frame.
using System;
using UnityEngine;

public static class ShareSheet
{
	public static void Share(string text, string fileName, Texture2D picture, Action<bool> finished)
	{
		string size = picture == null ? "no picture" : $"picture {picture.width}x{picture.height}";
		Engine.Later(0.1f, () =>
		{
			Engine.Print($"[share] {(Engine.Online ? "posted" : "failed, offline")}: \"{text.Replace("\n", "\\n")}\" ({size})");
			finished(Engine.Online);
		});
	}
}
