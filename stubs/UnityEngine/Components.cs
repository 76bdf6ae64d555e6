// Plain stand-in for the Unity engine, written from what the scripts in src/ call: components that
// only keep the state the scripts set and read back, and the UI graphics. Not the engine itself.
using System.Collections.Generic;

namespace UnityEngine {

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		internal override Component CopyTo(GameObject target) {
			Animator copy = (Animator)base.CopyTo(target);
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}

	public class Light : Behaviour {
		public float range = 10f;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; } = true;
		public Color startColor = Color.white;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour {
	}

	public class MeshRenderer : Component {
		public bool enabled { get; set; } = true;
	}

	public class Halo : Behaviour {
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		float fill = 1f;

		public float fillAmount {
			get { return fill; }
			set { fill = value < 0 ? 0 : value > 1 ? 1 : value; }
		}
	}

	public class RawImage : Behaviour {
		public Color color = Color.white;
	}
}
