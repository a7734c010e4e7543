/*
 * Holds nothing but a public list of type name strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class StandoffSlot : MonoBehaviour {

    public List<string> types;
}
