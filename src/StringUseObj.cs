/*
 * Loads the key=value table in Awake, so callers read it later. Lines with no '=' or starting with
 * '=' are skipped, Trim also drops a trailing \r, a repeated key keeps its last value, and
 * ValueForKey gives null for an unknown key.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 动画名表：键 → 动画片段名，读自 Resources/AnimationNames.txt（每行 key=value）
/// </summary>
public class StringUseObj : MonoBehaviour
{
	public static StringUseObj instance;

	Dictionary<string, string> table = new Dictionary<string, string>();

	void Awake()
	{
		instance = this;
		TextAsset asset = (TextAsset)Resources.Load("AnimationNames");
		foreach (string line in asset.text.Split('\n'))
		{
			int cut = line.IndexOf('=');
			if (cut > 0)
			{
				table[line.Substring(0, cut).Trim()] = line.Substring(cut + 1).Trim();
			}
		}
	}

	public string ValueForKey(string key)
	{
		string value;
		table.TryGetValue(key, out value);
		return value;
	}
}
