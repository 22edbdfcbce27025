using UnityEngine;
using System.Collections;

public class DPadInitialControl : MonoBehaviour {
}
