using UnityEngine;
using System.Collections;

public class EffectsItemInk : MonoBehaviour {
	public void ShowInk() {}
}
