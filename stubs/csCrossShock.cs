// Stand-in for the cross-promotion ad manager (csCrossShock), written from what PopupCrossShock uses.
// It is not the real ad service: at Start it lists a few ads as the service would deliver them, each
// with a blank placeholder picture.
using System.Collections.Generic;
using UnityEngine;

public class csCrossShock : MonoBehaviour
{
	public class CrossShockAd
	{
		public Texture Texture;
		public string Name;
		public string Introduce;
		public string AppKey;
	}

	public List<CrossShockAd> AdList = new List<CrossShockAd>();

	void Start()
	{
		AdList.Add(new CrossShockAd { Texture = new Texture2D(1, 1), Name = "Tower Heroes", Introduce = "Build towers and hold the line.", AppKey = "crossshock.app.towerheroes" });
		AdList.Add(new CrossShockAd { Texture = new Texture2D(1, 1), Name = "Puzzle Garden", Introduce = "Match flowers and grow your garden.", AppKey = "crossshock.app.puzzlegarden" });
		AdList.Add(new CrossShockAd { Texture = new Texture2D(1, 1), Name = "Sky Racer", Introduce = "Race through the clouds.", AppKey = "crossshock.app.skyracer" });
	}
}
