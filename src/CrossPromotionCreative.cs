/*
 * Plain data holder for one cross-promotion creative's ID, link and image, plus a loading-state
 * enum.
 */
using UnityEngine;
 
public class CrossPromotionCreative {
	public string creativeID = string.Empty;
	public string downloadLink = string.Empty;
	public Texture2D image = null;
	public enum State { Idle, Loading, Ready, Failed };
}
