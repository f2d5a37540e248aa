/*
 * Serializable pairing of a tag with its GameObjects, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ZombieEnvironment
{
    public string environmentTag;
    public GameObject[] environmentPivot;
}
