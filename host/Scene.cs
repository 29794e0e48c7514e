// The start's scene: builds in code what the game's Unity scene holds, with blank placeholder art
// (textures and clips named after their fields, models named after their GameModels field with a
// size and the components the code looks up), and wires every inspector field the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SmartLocalization;
using UnityEngine;

namespace Host
{
	public static class Scene
	{
		static readonly string[] MusicFields = { "musicMenu", "musicGame1", "musicGame2", "musicGame3" };

		/// <summary>Builds the scene and loads it (every Awake); returns the game's logic.</summary>
		public static GameLogic Build()
		{
			// Keys are the names Wire looks up. A GameObject field gets the object stored under
			// its own name, so renaming an object here leaves that field unwired. A later Add with
			// the same name replaces the earlier entry.
			var named = new Dictionary<string, GameObject>();
			GameObject Add(string name, GameObject parent = null)
			{
				var go = new GameObject(name);
				if (parent != null) go.transform.parent = parent.transform;
				named[name] = go;
				return go;
			}

			// It is tagged MainCamera so that lookups of the main camera by tag find it.
			Add("cameraMain").AddComponent<Camera>().tag = "MainCamera";
			Add("mainLight");
			Add("carHeadlights");
			foreach (string n in new[] { "gameMap", "player", "obstacles", "vehicleLineup" }) Add(n);
			// It gets the same 2 × 2 × 4 box that Model gives vehicle models.
			Add("gameOverCollision").AddComponent<Renderer>().size = new Vector3(2f, 2f, 4f);
			Add("gameAudioSource").AddComponent<AudioSource>();
			// Particle prefabs are stored in named without Add, so they get no parent here.
			foreach (string n in new[] { "particleBonus", "particleGameOver", "particleZombie", "particleCartoonHit", "particleVirus" })
				named[n] = Engine.Prefab(n);

			var scripts = new List<MonoBehaviour>();
			// Every script goes into scripts in creation order. Wire later fills each script-typed
			// field with the first script of a fitting type from this list.
			T Script<T>(GameObject go) where T : MonoBehaviour, new()
			{
				T s = go.AddComponent<T>();
				scripts.Add(s);
				return s;
			}
			GameObject logicObject = Add("GameLogic");
			// The same object is also stored under gameLogicObj, so a field of that name gets it.
			named["gameLogicObj"] = logicObject;
			GameLogic logic = Script<GameLogic>(logicObject);
			GameModels models = Script<GameModels>(logicObject);
			Script<LoginScript>(Add("LoginScript"));
			Script<KiiCloudScript>(Add("KiiCloudScript"));
			Script<FacebookScript>(Add("FacebookScript"));
			Script<InAppScript>(Add("InAppScript"));
			Script<GameCenterScript>(Add("GameCenterScript"));
			Script<ChartboostGameScript>(Add("ChartboostGameScript"));
			Script<SocialScript>(Add("SocialScript"));
			Script<UniRate>(Add("UniRate"));
			Script<CFX_SpawnSystem>(Add("CFX_SpawnSystem"));
			GameObject music = Add("MusicScript");
			Script<MusicScript>(music);
			GameObject musicHolder = Add("gameMusicObj", music);
			foreach (string n in MusicFields)
			{
				AudioSource a = Add(n, musicHolder).AddComponent<AudioSource>();
				a.clip = new AudioClip(n, 60f);
				a.playOnAwake = true;
				// Each music object starts inactive with playOnAwake set, so its clip is left to
				// start once the game activates that object.
				named[n].SetActive(false);
			}
			GameObject sound = Add("SoundScript");
			sound.AddComponent<AudioSource>();
			Script<SoundScript>(sound);
			Script<SmartLanguages>(Add("SmartLanguages"));

			// Each public GameObject field of GameModels gets a model built from its own name.
			// Wire sets only fields it finds a value for, so these models survive wiring unless
			// named holds an object under the same name.
			foreach (FieldInfo f in typeof(GameModels).GetFields().Where(f => f.FieldType == typeof(GameObject)))
				f.SetValue(models, Model(f.Name));
			foreach (MonoBehaviour s in scripts) Wire(s, scripts, named);
			// Wiring runs before Load, so every field is already set by the time any Awake runs.
			Engine.Load();
			return logic;
		}

		/// <summary>What the inspector holds: the scene's scripts and objects by field name, and what Unity's serializer makes.</summary>
		static void Wire(MonoBehaviour script, List<MonoBehaviour> scripts, Dictionary<string, GameObject> named)
		{
			// With DeclaredOnly, public fields that a script inherits from a base class are not
			// wired.
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				Type t = f.FieldType;
				object value = null;
				// For a field typed as MonoBehaviour itself, this is the first script made, the
				// GameLogic.
				if (typeof(MonoBehaviour).IsAssignableFrom(t)) value = scripts.FirstOrDefault(t.IsInstanceOfType);
				else if (t == typeof(GameObject)) value = named.GetValueOrDefault(f.Name);
				else if (typeof(Texture).IsAssignableFrom(t)) value = new Texture2D(256, 256) { name = f.Name };
				else if (t == typeof(AudioClip)) value = new AudioClip(f.Name, 1f);
				else if (t == typeof(GUISkin)) value = new GUISkin { name = f.Name };
				else if (t == typeof(GUIStyle) || t == typeof(Model3DClass)) value = f.GetValue(script) ?? Activator.CreateInstance(t);
				// A null value leaves the field as it was declared.
				if (value != null) f.SetValue(script, value);
			}
		}

		/// <summary>A model prefab named after its field, sized by kind, with the components the code looks up.</summary>
		static GameObject Model(string field)
		{
			GameObject model = Engine.Prefab(field == "dust" ? "Dust Storm" : field);
			// The kind is the text before the first underscore. prop_Model_bonus gives prop.
			// road_straightText gives road and falls through to the flat 5 × 0.3 × 5 tile. dust,
			// with no underscore, stays dust and gets the same tile.
			string kind = field.Split('_')[0];
			Vector3 size =
				kind == "vehicle" ? new Vector3(2f, 2f, 4f) :
				kind == "people" || kind == "zombie" ? new Vector3(1f, 2f, 1f) :
				kind == "scenery" ? new Vector3(8f, 10f, 8f) :
				kind == "prop" ? new Vector3(1f, 2f, 1f) :
				new Vector3(5f, 0.3f, 5f);
			model.AddComponent<Renderer>().size = size;
			if (kind == "vehicle" || kind == "people" || kind == "zombie") model.AddComponent<Rigidbody>();
			if (kind == "people" || kind == "zombie") model.AddComponent<Animator>();
			if (kind == "vehicle") model.AddComponent<AudioSource>();
			// Among props, only prop_Model_bonus gets a CollisionScript, so it is the only prop
			// that can register a hit on the player's car.
			if (kind == "vehicle" || kind == "zombie" || field == "prop_Model_bonus") model.AddComponent<CollisionScript>();
			if (field == "dust") model.AddComponent<ParticleEmitter>();
			// The child is named Game3DText because Session.World finds the road text by that
			// name.
			if (field == "road_straightText")
			{
				GameObject text = Engine.Prefab("Game3DText");
				text.AddComponent<TextMesh>();
				text.transform.parent = model.transform;
			}
			return model;
		}
	}
}
