using UnityEngine;
using System.Collections;

public class FrogAI : MonoBehaviour {
}
