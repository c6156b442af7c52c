using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The online leaderboard: plain text from url, one player a line, "name,score", best first.
public class ServerHiScore : MonoBehaviour {

	public string url;						//The score server's address, a setting

	private List<string> names = new List<string>();
	private List<int> scores = new List<int>();
	private bool loaded = false;

	public virtual void GetScores() {
		StartCoroutine(Download());
	}

	/*
	 * A failed download leaves IsLoaded false, so the page keeps showing LOADING
	 */
	public virtual IEnumerator Download() {
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null) {
			names.Clear();
			scores.Clear();
			foreach(string line in www.text.Split('\n')) {
				string[] row = line.Split(',');
				if(row.Length == 2) {
					names.Add(row[0].Trim());
					scores.Add(int.Parse(row[1]));
				}
			}
			loaded = true;
		}
	}

	public virtual bool IsLoaded() {
		return loaded;
	}

	public virtual int GetUserLength() {
		return names.Count;
	}

	public virtual string GetNameData(int i) {
		return names[i];
	}

	public virtual int GetScoreData(int i) {
		return scores[i];
	}
}
