// Stand-in for the Unity engine (not Unity itself): Animator, audio, particles, renderers,
// textures (real PNG through StbImageSharp / StbImageWriteSharp), lights, fonts and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Keeps its parameters. Its controller (an asset the scene gives) lists the states in order, each
	// entered while its parameter is set (true or not 0); with none, the state is Locomotion.Idle.
	// No transitions, timing, blending or root motion.
	public class Animator : Behaviour
	{
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal (string parameter, string state, string tag)[] controller = { };
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			foreach (var s in controller)
				if (parameters.TryGetValue(s.parameter, out object v) && !Equals(v, false) && !Equals(v, 0))
					return new AnimatorStateInfo { name = s.state, tag = s.tag };
			return new AnimatorStateInfo { name = "Locomotion.Idle" };
		}
		public bool IsInTransition(int layerIndex) { return false; }
		/// <summary>
		/// This is empty in the stub, while Unity moves the body part toward the target over the
		/// given normalized time span.
		/// </summary>
		public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime) { }
	}

	public struct AnimatorStateInfo
	{
		internal string name, tag;
		public bool IsName(string name) { return name == this.name; }
		public bool IsTag(string tag) { return tag == this.tag; }
	}

	public enum AvatarTarget { Root }

	public struct MatchTargetWeightMask
	{
		public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f, pitch = 1f;
		internal bool isPlaying { get; private set; }
		/// <summary>
		/// No clip time passes here, so isPlaying stays true until Stop or Pause; in Unity it turns
		/// false once a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
		/// <summary>
		/// Both are empty in the stub, while Unity's Simulate advances the particles by t seconds
		/// and Play starts emission.
		/// </summary>
		public void Simulate(float t) { }
		public void Play() { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1);
		public float intensity = 1f;
	}

	public class Font : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Cubemap : Texture { }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// Nothing is rendered here, so the frame read is blank.
		public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels, 0, pixels.Length); }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
				return ms.ToArray();
			}
		}

		public bool LoadImage(byte[] data)
		{
			try
			{
				// Images are decoded to three channels here, so PNG alpha is dropped; Unity's
				// LoadImage keeps it.
				StbImageSharp.ImageResult img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlue);
				width = img.Width;
				height = img.Height;
				pixels = img.Data;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	public sealed class WaitForEndOfFrame { }

	// Fetches http(s) with HttpClient and file:// from disk; yield return waits until it is done.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> fetch;

		public WWW(string url)
		{
			url = Engine.MapUrl(url);
			if (url.StartsWith("file://"))
			{
				string path = url.Substring("file://".Length);
				fetch = Task.FromResult(File.Exists(path) ? File.ReadAllBytes(path) : null);
			}
			else
			{
				fetch = Get(url);
			}
		}

		static async Task<byte[]> Get(string url)
		{
			try
			{
				HttpResponseMessage res = await client.GetAsync(url);
				return res.IsSuccessStatusCode ? await res.Content.ReadAsByteArrayAsync() : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		internal bool isDone { get { return fetch.IsCompleted; } }
		byte[] bytes { get { return fetch.Result; } }

		public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }

		// A JPEG or PNG, or Unity's 8x8 error texture.
		public Texture2D texture
		{
			get
			{
				// After a failed fetch this 8x8 texture stays blank, while Unity's error texture
				// shows a red question mark.
				Texture2D tex = new Texture2D(8, 8, TextureFormat.RGB24, false);
				if (bytes != null) tex.LoadImage(bytes);
				return tex;
			}
		}
	}
}
