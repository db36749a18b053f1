// Stand-in for Unity's engine (UnityEngine): values, rendering, sound and animation components.
// There is no renderer or sound device: components hold what would be drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
}

public struct Quaternion {
	public static Quaternion identity { get { return new Quaternion(); } }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public override string ToString() { return "(" + r + ", " + g + ", " + b + ")"; }
}

public static class RenderSettings {
	public static Color fogColor;
}

public class Mesh : Object {}

public class Material : Object {
	public Color color;
}

public class Avatar : Object {}

public class Renderer : Component {
	public Material material;
}

public class SkinnedMeshRenderer : Renderer {
	public Mesh sharedMesh;
	public Material[] sharedMaterials;
}

public class Light : Component {
	public Color color;
}

// A plain orthographic camera at its object's position.
public class Camera : Component {
	public float orthographicSize = 5;
	public Vector3 WorldToViewportPoint(Vector3 position) {
		Vector3 p = position - transform.position;
		return new Vector3(p.x / (2 * orthographicSize) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
	}
}

public class AudioClip : Object {}

// Records what it plays.
public class AudioSource : Component {
	public AudioClip clip;
	public bool playOnAwake = true;
	public bool isPlaying { get; private set; }
	void Awake() { if (playOnAwake && clip != null) Play(); }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {}
}

public class AnimationEvent {
	public float time;
	public string functionName;
}

public class AnimationClip : Object {
	public float length;
	public bool loop;
	public List<AnimationEvent> events = new List<AnimationEvent>();
}

// What Animation and Animator share: one clip plays at a time, and its events are sent with
// SendMessage as its time passes them.
public class ClipPlayer : Component {
	public AnimationClip[] clips;
	AnimationClip current;
	float time;
	int next;

	public bool isPlaying { get { return current != null; } }
	public string clipName { get { return current == null ? null : current.name; } }

	internal void PlayClip(string name) {
		AnimationClip c = Array.Find(clips, k => k.name == name);
		if (c == null) return;
		current = c;
		time = 0;
		next = 0;
	}

	internal virtual void Ended() { current = null; }

	void Update() {
		AnimationClip c = current;
		if (c == null) return;
		time += Time.deltaTime;
		while (c == current && next < c.events.Count && (c.events[next].time <= time || time >= c.length))
			SendMessage(c.events[next++].functionName);
		if (c != current || time < c.length) return;
		if (c.loop) { time -= c.length; next = 0; }
		else Ended();
	}
}

// Legacy animation: plays its default clip at start when playAutomatically.
public class Animation : ClipPlayer {
	public AnimationClip clip;
	public bool playAutomatically = true;
	void Start() { if (playAutomatically && clip != null) PlayClip(clip.name); }
	public void Play(string name) { PlayClip(name); }
}

// Mecanim: a bool set true starts the state of that name; a state that ends goes back to the default.
public class Animator : ClipPlayer {
	public string defaultState;
	void Awake() { PlayClip(defaultState); }
	public void SetBool(string name, bool value) { if (value) PlayClip(name); }
	internal override void Ended() { PlayClip(defaultState); }
}
}
