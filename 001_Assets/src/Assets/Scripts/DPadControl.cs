using UnityEngine;
using System.Collections;

public class DPadControl : MonoBehaviour {
}
