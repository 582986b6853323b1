/*
 * Only holds a public ItemChoseProduct reference, assignable in the Unity Inspector.
 */
using UnityEngine;

public class OpenPiceControl : MonoBehaviour {
    public ItemChoseProduct ItemChoseProduct;
}
