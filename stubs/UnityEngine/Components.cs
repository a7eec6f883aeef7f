// Stand-in of the Unity engine (not Unity's code): cameras, renderers, box physics, legacy
// animation, audio and particles, as plain as lets the game's scripts run. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5.0f, fieldOfView = 60.0f;
		float aspect { get { return (float)Screen.width / Screen.height; } }
		float tanHalfFov { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		public Ray ScreenPointToRay(Vector3 iPoint)
		{
			float lX = iPoint.x / Screen.width * 2 - 1, lY = iPoint.y / Screen.height * 2 - 1;
			Quaternion lRotation = transform.rotation;
			if (orthographic) return new Ray(transform.position + lRotation * new Vector3(lX * orthographicSize * aspect, lY * orthographicSize, 0), lRotation * new Vector3(0, 0, 1));
			return new Ray(transform.position, lRotation * new Vector3(lX * tanHalfFov * aspect, lY * tanHalfFov, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 iPoint)
		{
			Vector3 lView = Quaternion.Inverse(transform.rotation) * (iPoint - transform.position);
			float lHalfHeight = orthographic ? orthographicSize : lView.z * tanHalfFov;
			return new Vector3((lView.x / (lHalfHeight * aspect) + 1) * Screen.width / 2, (lView.y / lHalfHeight + 1) * Screen.height / 2, lView.z);
		}
	}

	public class Texture2D : Object
	{
		public Texture2D(int iWidth, int iHeight) { }
	}

	public class Material
	{
		public Color color = Color.white;
		public Texture2D mainTexture;
		public Vector2 mainTextureOffset;
		public int renderQueue = 2000;
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override Component Copy() { Renderer lCopy = (Renderer)base.Copy(); lCopy.material = material.Copy(); return lCopy; }
	}

	public class TrailRenderer : Renderer
	{
	}

	// A box the size of its transform.
	public class Collider : Component
	{
		public bool isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
	}

	public enum ForceMode { Impulse = 1 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1.0f;
		/// <summary>
		/// Any mode acts as an impulse here: velocity changes at once by force over mass. In Unity,
		/// the Force and Acceleration modes would act over the physics step.
		/// </summary>
		public void AddForce(Vector3 iForce, ForceMode iMode) { velocity = velocity + iForce / mass; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class LayerMask
	{
		public static int NameToLayer(string iName) { int lLayer; return Host.layers.TryGetValue(iName, out lLayer) ? lLayer : -1; }
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static bool Raycast(Ray iRay, out RaycastHit oHit)
		{
			oHit = new RaycastHit();
			float lNearest = float.MaxValue;
			foreach (Collider lCollider in Host.Live<Collider>())
			{
				float lDistance = lCollider.bounds.Distance(iRay);
				if (lDistance >= 0 && lDistance < lNearest) { lNearest = lDistance; oHit.collider = lCollider; oHit.point = iRay.origin + iRay.direction * lDistance; }
			}
			return oHit.collider != null;
		}

		// Moves bodies by their velocity, then sends the enter messages of overlaps that start now and
		// bounces the bodies of a collision.
		internal static void Step(float iDeltaTime)
		{
			foreach (Rigidbody lBody in Host.Live<Rigidbody>()) { lBody.transform.position = lBody.transform.position + lBody.velocity * iDeltaTime; }
			Collider[] lColliders = Host.Live<Collider>().ToArray();
			var lTouching = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < lColliders.Length; ++i)
			{
				for (int j = i + 1; j < lColliders.Length; ++j)
				{
					Collider lA = lColliders[i], lB = lColliders[j];
					Rigidbody lBodyA = lA.GetComponent<Rigidbody>(), lBodyB = lB.GetComponent<Rigidbody>();
					if ((lBodyA == null && lBodyB == null) || !lA.bounds.Overlaps(lB.bounds)) continue;
					var lPair = Tuple.Create(lA, lB);
					lTouching.Add(lPair);
					if (touching.Contains(lPair) || !lA.gameObject.activeInHierarchy || !lB.gameObject.activeInHierarchy) continue;
					if (lA.isTrigger || lB.isTrigger)
					{
						Host.Send(lA.gameObject, "OnTriggerEnter", lB);
						Host.Send(lB.gameObject, "OnTriggerEnter", lA);
						continue;
					}
					Vector3 lRelative = (lBodyA == null ? Vector3.zero : lBodyA.velocity) - (lBodyB == null ? Vector3.zero : lBodyB.velocity);
					Host.Send(lA.gameObject, "OnCollisionEnter", new Collision { collider = lB, relativeVelocity = lRelative });
					Host.Send(lB.gameObject, "OnCollisionEnter", new Collision { collider = lA, relativeVelocity = -lRelative });
					Bounce(lA.bounds, lB.bounds, lBodyA, lBodyB);
				}
			}
			touching = lTouching;
		}

		// On the axis where the boxes overlap least, a body meeting a wall has its velocity
		// reflected, and two bodies (equal masses) exchange their velocities.
		static void Bounce(Bounds iA, Bounds iB, Rigidbody iBodyA, Rigidbody iBodyB)
		{
			Vector3 lOverlap = iA.Overlap(iB);
			Vector3 lAxis = lOverlap.x <= lOverlap.y && lOverlap.x <= lOverlap.z ? new Vector3(1, 0, 0) : lOverlap.y <= lOverlap.z ? new Vector3(0, 1, 0) : new Vector3(0, 0, 1);
			Vector3 lA = iBodyA == null ? Vector3.zero : Vector3.Scale(iBodyA.velocity, lAxis), lB = iBodyB == null ? Vector3.zero : Vector3.Scale(iBodyB.velocity, lAxis);
			if (iBodyA != null) iBodyA.velocity = iBodyA.velocity - lA + (iBodyB == null ? -lA : lB);
			if (iBodyB != null) iBodyB.velocity = iBodyB.velocity - lB + (iBodyA == null ? -lB : lA);
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	public class AnimationState
	{
		internal string stateName;
		internal AnimationClip stateClip;
		public float time;
		public bool enabled;
		public float length { get { return stateClip.length; } }
		public float normalizedTime { get { return time / length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	// Legacy animation: a playing state's time runs on past the clip's end (ClampForever).
	public class Animation : Behaviour
	{
		internal List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;

		public void AddClip(AnimationClip iClip, string iName) { states.Add(new AnimationState { stateName = iName, stateClip = iClip }); }
		public AnimationState this[string iName] { get { return states.FirstOrDefault(s => s.stateName == iName); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string iName) { AnimationState lState = this[iName]; return lState != null && lState.enabled; }
		public bool Play() { return Play(clip.name); }

		public bool Play(string iName)
		{
			foreach (AnimationState lState in states)
			{
				lState.enabled = lState.stateName == iName;
				if (lState.enabled) lState.time = 0;
			}
			return this[iName] != null;
		}

		// There are no curves to apply: sampling only poses the object at the states' times.
		public void Sample() { }

		internal override Component Copy()
		{
			Animation lCopy = (Animation)base.Copy();
			lCopy.states = states.Select(s => s.Copy()).ToList();
			return lCopy;
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1.0f;
		float playStart;
		bool playing;

		public bool isPlaying { get { return playing && (loop || Time.time < playStart + clip.length); } }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip iClip) { PlayOneShot(iClip, 1.0f); }
		/// <summary>
		/// Nothing is played: a one-shot only prints its clip name and the source volume times the
		/// scale.
		/// </summary>
		public void PlayOneShot(AudioClip iClip, float iVolumeScale) { Host.Print("sound: " + iClip.name + " " + (volume * iVolumeScale).ToString("0.##", CultureInfo.InvariantCulture)); }

		public void Play()
		{
			playing = true;
			playStart = Time.time;
			Host.Print("sound: " + clip.name + " " + volume.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}

	public class ParticleEmitter : Component
	{
		public int particleCount { get; private set; }
		/// <summary>
		/// Each call adds one particle that never expires, so particleCount only grows; in Unity a
		/// legacy emitter's particles die when their energy runs out.
		/// </summary>
		public void Emit() { ++particleCount; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1.0f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
