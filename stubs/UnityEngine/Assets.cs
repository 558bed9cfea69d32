// Stand-in for the Unity engine: blank, named placeholder assets. There are no asset files to load.
using System;

namespace UnityEngine {
	public class Texture : Object {
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object {
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			return null;
		}
	}
}
