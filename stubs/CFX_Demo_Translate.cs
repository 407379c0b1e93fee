// Stand-in for the effects package's CFX_Demo_Translate component: it moves nothing here.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour { }
