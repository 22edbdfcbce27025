using UnityEngine;
using System.Collections;

public class TargetControl : MonoBehaviour {
}
