/*
 * Marker component: a tracking state that carries it is entered without the activation check.
 */
using UnityEngine;

public class NoNeedActivate : MonoBehaviour {

}
