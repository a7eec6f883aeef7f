/*
 * MonoBehaviour that only exposes an app ID field in the Inspector.
 */
using UnityEngine;
 
 
public class CrossPromotionManager : MonoBehaviour {
    public string appID;
}
