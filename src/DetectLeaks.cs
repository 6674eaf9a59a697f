/*
 * Lists how many loaded objects of each runtime type exist, most numerous first, as GUI labels
 * redrawn on every OnGUI call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetectLeaks : MonoBehaviour {
	
	void OnGUI() {
		
		// The full scan and sort repeat on each OnGUI call, which can happen several times a
		// frame.
		Object[] list=FindObjectsOfType(typeof(Object));
		Dictionary<string,int> d=new Dictionary<string,int>();
		foreach (Object o in list) {
			string key=o.GetType().ToString();
			if (d.ContainsKey(key)) d[key]++;
			else d[key]=1;
		}
		List<KeyValuePair<string,int>> l = new List<KeyValuePair<string,int>>(d);
		l.Sort(delegate(KeyValuePair<string,int> firstPair,
		             KeyValuePair<string,int> nextPair)
		{
			// Comparing next to first reverses the usual order, giving counts from highest to
			// lowest.
			return nextPair.Value.CompareTo(firstPair.Value);
		}
		);
		foreach (KeyValuePair<string,int> kvp in l) {
			GUILayout.Label(kvp.Key+": "+kvp.Value);
		}
	}
}
