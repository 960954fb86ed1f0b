// Stand-in for the Unity engine (UnityEngine): what draws and sounds, as plain state. Nothing is
// drawn or played; sprites, colours, textures, clips, volumes and particle emission are kept so
// the host and the tests can read them. Written from Unity's API documentation.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get { return 64; } }
		public virtual int height { get { return 64; } }
	}
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { public float length { get { return 1f; } } }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f, nearClipPlane = 0.3f;
		public bool orthographic = true;
		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.LiveComponents())
				{
					Camera cam = c as Camera;
					if (cam && cam.isActiveAndEnabled && cam.tag == "MainCamera") return cam;
				}
				return null;
			}
		}
	}

	public class GUIElement : Behaviour
	{
		// The element's rectangle on the screen (pixels, origin bottom left): its transform's
		// position in viewport units plus its pixel inset, as the legacy GUI places it.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			Rect inset = this is GUITexture ? ((GUITexture)this).pixelInset : new Rect();
			float w = inset.width + s.x * Screen.width, h = inset.height + s.y * Screen.height;
			float x = p.x * Screen.width + inset.x - s.x * Screen.width / 2, y = p.y * Screen.height + inset.y - s.y * Screen.height / 2;
			return new Rect(x, y, w, h);
		}
		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, playOnAwake = true;
		bool playing, paused;
		public bool isPlaying { get { return playing && !paused && !AudioListener.pause; } }
		// For the host: played and not stopped (it may be paused), and paused by Pause.
		public bool Started { get { return playing; } }
		public bool Paused { get { return paused; } }
		public void Play() { playing = true; paused = false; time = 0f; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; paused = false; time = 0f; }
		public void Pause() { paused = true; }
		public int oneShots;
		public void PlayOneShot(AudioClip c) { oneShots++; }
		public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}

	// Legacy particle emitter: whether it emits and how much, nothing simulated.
	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 1f, maxEnergy = 1f, minEmission = 10f, maxEmission = 10f, emitterVelocityScale = 0.05f;
		public Vector3 localVelocity;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[5];
		public Vector3 force;
	}
}
