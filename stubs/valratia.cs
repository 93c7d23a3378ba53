// Stands in for the cross-promotion panel's component: its config comes from a promotion server that
// can't be had here, so nothing is loaded and the exit sprite is only reported.
using UnityEngine;

public class valratia : MonoBehaviour {
	public void LoadConfig() { print("valratia: no promotion server, config not loaded"); }
	public void setSpriteExit() { print("valratia: exit sprite set"); }
}
