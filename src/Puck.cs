/*
 * Dresses a spawned puck on Start with its mesh, a timed splash effect and an appear sound.
 * Collisions with the Balls and Walls layers play their sounds at volumes scaled by impact speed.
 * Each frame, the trail is brightened in step with the puck's speed.
 */
using UnityEngine;

public class Puck : MonoBehaviour
{
    public GameObject meshPrefab;
    public GameObject itemSplashPrefab;
    public AudioClip ballCollisionSound;
    public AudioClip wallCollisionSound;
    public AudioClip ballAppearSound;

    private TrailRenderer trail;

    void Start()
    {
        trail = GetComponentInChildren<TrailRenderer>();
        
        SharedFunctions.AttachPrefab(transform, meshPrefab);
        
        GameObject splash = (GameObject)Instantiate(itemSplashPrefab);
        // The splash takes the puck's x and z but the prefab's own height.
        splash.transform.position = new Vector3(transform.position.x, itemSplashPrefab.transform.position.y, transform.position.z);
        // The splash object is destroyed after one run of its particle system.
        Destroy(splash, splash.GetComponent<ParticleSystem>().duration);
        
		SharedFunctions.PlayOneShot(GetComponent<AudioSource>(), ballAppearSound, 1.0f);
        
	}
    
   void OnCollisionEnter(Collision collision) 
    {
    	if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Balls"))
    	{
			// Volume is relative speed over 25, capped at 1; for example, 10 units per second
			// plays at 0.4.
			SharedFunctions.PlayOneShot(GetComponent<AudioSource>(), ballCollisionSound, Mathf.Min(collision.relativeVelocity.magnitude / 25.0f, 1.0f));
		}
    	
    	if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Walls"))
    	{
			SharedFunctions.PlayOneShot(GetComponent<AudioSource>(), wallCollisionSound, Mathf.Min(collision.relativeVelocity.magnitude / 25.0f, 1.0f));
		}
	}
    
    void Update()
    {
   		// The trail is null when the puck has no TrailRenderer child.
   		if (trail != null)
   		{
	    	// The target is white times speed times 0.2, so 5 units per second reaches full white.
	    	// The colour eases toward it at rate 10 rather than jumping.
	    	trail.material.color = Color.Lerp(trail.material.color, Color.white * GetComponent<Rigidbody>().velocity.magnitude * 0.2f, Time.deltaTime * 10.0f);
	    }
    }
}
