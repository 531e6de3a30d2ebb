// Stand-in for the engine's built-in components and assets: an orthographic Camera, 2D physics
// bodies, colliders and a slider joint, renderers, audio and animator holders. Nothing is drawn or
// played; contacts are not computed (the host sends the collision and trigger messages).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Material(string name) { this.name = name; }
	}

	/// <summary>An orthographic camera whose view is centred on its position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 c = transform.position;
			float h = 2 * orthographicSize;
			return new Vector3((world.x - c.x) / (h * aspect) + 0.5f, (world.y - c.y) / h + 0.5f, world.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			Vector3 c = transform.position;
			float h = 2 * orthographicSize;
			return new Vector3(c.x + (viewport.x - 0.5f) * h * aspect, c.y + (viewport.y - 0.5f) * h, c.z + viewport.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 v = WorldToViewportPoint(world);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z));
		}
	}

	public class Rigidbody2D : Component
	{
		/// <summary>The engine's fixed physics step, over which AddForce acts.</summary>
		const float physicsStep = 0.02f;
		const float gravity = -9.81f;

		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public float angularVelocity;
		bool kinematic;

		/// <summary>Setting it cancels the velocity.</summary>
		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; velocity = Vector2.zero; angularVelocity = 0; }
		}

		/// <summary>Kinematic bodies take no forces.</summary>
		public void AddForce(Vector2 force)
		{
			if (!kinematic) velocity += force / mass * physicsStep;
		}

		internal void step(float deltaTime)
		{
			if (kinematic) return;
			velocity.y += gravity * gravityScale * deltaTime;
			transform.position += (Vector3)(velocity * deltaTime);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}
	public class EdgeCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }

	public class Collision2D
	{
		public GameObject gameObject;
		public Rigidbody2D rigidbody;
	}

	public struct JointTranslationLimits2D
	{
		public float min, max;
	}
	public struct JointMotor2D
	{
		public float motorSpeed;
	}

	/// <summary>A vertical slider: its motor moves the object's local y at motorSpeed.</summary>
	public class SliderJoint2D : Behaviour
	{
		public JointTranslationLimits2D limits;
		public JointMotor2D motor;

		internal void step(float deltaTime)
		{
			if (enabled) transform.localPosition += new Vector3(0, motor.motorSpeed * deltaTime, 0);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The names of the clips played as one-shots, for the host to show.</summary>
		public static List<string> played = new List<string>();

		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot == null ? "?" : oneShot.name); }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}
}
