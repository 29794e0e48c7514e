using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	/// <summary>
	/// Serves the texts of whichLanguage from its plain "key = text" file (Resources/Language.XX),
	/// and while showLanguageScreen is set draws a button for each shipped language.
	/// </summary>
	public class SmartLanguages : MonoBehaviour
	{
		public static readonly string[] languages = {"en", "ja"};
		public static readonly string[] languageNames = {"English", "日本語"};
		public string whichLanguage = "en";
		public bool showLanguageScreen = false;
		Dictionary<string, string> texts;
		string textsLanguage;

		/// <summary>
		/// A key the file lacks is returned as it is.
		/// </summary>
		public string getText(string key)
		{
			if(textsLanguage != whichLanguage)
			{
				texts = new Dictionary<string, string>();
				TextAsset file = Resources.Load<TextAsset>("Language." + whichLanguage);
				if(file != null)
				{
					foreach(string line in file.text.Split('\n'))
					{
						int eq = line.IndexOf(" = ");
						if(eq > 0)texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 3).TrimEnd('\r').Replace("\\n", "\n");
					}
				}
				textsLanguage = whichLanguage;
			}
			string text;
			return texts.TryGetValue(key, out text) ? text : key;
		}

		void OnGUI()
		{
			if(!showLanguageScreen)return;
			GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(Screen.width / 768.0f, Screen.height / 1024.0f, 1f));
			for(int i=0;i<languages.Length;i++)
			{
				if(GUI.Button(new Rect(234, 300 + i * 120, 300, 100), languageNames[i], GUI.skin.button))
				{
					whichLanguage = languages[i];
					showLanguageScreen = false;
				}
			}
		}
	}
}
