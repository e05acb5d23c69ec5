/*
 * Item data; DropZone compares itemName with its targetName.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    public string itemName;
    public int id;
}
