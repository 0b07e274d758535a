/*
 * Empty marker component whose objects WorldVisualManager switches on and off as worlds.
 */
using UnityEngine;

public class WorldVisualItem : MonoBehaviour
{

}
