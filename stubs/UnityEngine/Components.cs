// Stand-in for Unity's built-in components and assets that the scripts use: Camera (orthographic),
// Animator, AudioSource, 2D colliders and bodies (no physics), SpriteRenderer, Sprite, Texture2D
// (writes a valid blank PNG of its size) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {

	/// <summary>
	/// Components hold plain values with nothing acting on them: a Rigidbody2D's velocity never
	/// moves its object, and an AudioSource stays playing until Stop, where Unity's stops at the
	/// end of its clip. ScreenToWorldPoint keeps the given z and ignores the camera's rotation,
	/// where Unity takes that z as the distance in front of the camera.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class Collider2D : Behaviour { }

	public class Collision2D { }

	public class PhysicsMaterial2D : Object { }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Texture : Object {
		public int width, height;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>There is no frame buffer to read: the texture stays blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		public byte[] EncodeToPNG() {
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			header.Write(BigEndian(width));
			header.Write(BigEndian(height));
			header.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
				z.Write(new byte[(width * 3 + 1) * height]);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>The width and height from a PNG's header.</summary>
		internal static Texture2D FromPng(byte[] data, string name) {
			if (data.Length < 24 || data[1] != 'P') {
				return new Texture2D(8, 8) { name = name };
			}
			int w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			int h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return new Texture2D(w, h) { name = name };
		}

		static byte[] BigEndian(int value) { return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }; }

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) {
				body[i] = (byte)type[i];
			}
			data.CopyTo(body, 4);
			png.Write(BigEndian(data.Length));
			png.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			png.Write(BigEndian((int)~crc));
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}
}
