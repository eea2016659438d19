// Stand-in for NGUI's HUDText: each text added stays showing for its stay time plus a one-second
// fade; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	readonly List<(string text, Color color, float until)> entries = new List<(string, Color, float)>();
	float now;

	public void Add(object text, Color c, float stayDuration) => entries.Add((text.ToString(), c, now + stayDuration + 1f));

	/// <summary>Stand-in's own: the texts showing now.</summary>
	public IEnumerable<string> Showing
	{
		get
		{
			foreach (var e in entries)
				if (e.until > now) yield return e.text;
		}
	}

	void Update()
	{
		now += Time.unscaledDeltaTime;
		entries.RemoveAll(e => e.until <= now);
	}
}

/// <summary>The root that HUD texts are placed under.</summary>
public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake()
	{
		go = gameObject;
	}
}
