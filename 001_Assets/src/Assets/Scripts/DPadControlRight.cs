using UnityEngine;
using System.Collections;

public class DPadControlRight : MonoBehaviour {
}
