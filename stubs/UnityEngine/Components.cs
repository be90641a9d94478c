// Stand-in for Unity's built-in components (camera, physics, rendering, animation, audio). Not Unity:
// only the members the project's scripts and the example host use, doing the engine's work plainly.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // An orthographic view: 100 screen pixels make one world unit across the camera's plane.
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0) / 100f, transform.forward);
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Cast(ray, out hitInfo, maxDistance, null);

        internal static bool Cast(Ray ray, out RaycastHit hitInfo, float maxDistance, Collider ignore)
        {
            hitInfo = default;
            foreach (var c in SceneManager.All<Collider>())
                if (c.enabled && c != ignore && c.Intersect(ray, out float d) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, distance = d, collider = c };
            return hitInfo.collider != null;
        }
    }

    // A collider is an axis-aligned box around its object's position: its size is local, scaled by the object.
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        internal virtual Vector3 Size => Vector3.one;

        internal bool Intersect(Ray ray, out float distance)
        {
            Vector3 s = Vector3.Scale(Size, transform.localScale), c = transform.position;
            float near = 0, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - Math.Abs(s.x) / 2, c.y - Math.Abs(s.y) / 2, c.z - Math.Abs(s.z) / 2 };
            float[] hi = { c.x + Math.Abs(s.x) / 2, c.y + Math.Abs(s.y) / 2, c.z + Math.Abs(s.z) / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f) { if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; } continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside the box hits it at distance 0, unlike Unity, whose raycasts
            // do not detect a collider they start inside.
            distance = near;
            return near <= far;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
    }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        internal override Vector3 Size => new Vector3(radius * 2, height, radius * 2);
        public bool isGrounded { get; private set; }

        // Moves by motion, then stands on the highest collider below instead of sinking into it.
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            Vector3 c = transform.position;
            float bottom = c.y - height / 2;
            isGrounded = Physics.Cast(new Ray(c, new Vector3(0, -1, 0)), out var hit, float.PositiveInfinity, this) && hit.point.y >= bottom - 0.01f;
            if (isGrounded) transform.position += Vector3.up * (hit.point.y - bottom);
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        AnimationClip[] clips = new AnimationClip[0];
        AnimationClip clip;
        string playing;
        public void AddClip(AnimationClip newClip, string newName)
        {
            newClip.name = newName;
            clips = clips.Append(newClip).ToArray();
            clip ??= newClip;
        }
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string animation)
        {
            if (!clips.Any(c => c.name == animation)) { Debug.LogError($"The animation state {animation} could not be played because it couldn't be found!"); return false; }
            playing = animation;
            return true;
        }
        /// <summary>
        /// Stays true after Play, since clips here never end, unlike Unity, where a clip that does
        /// not loop stops playing at its end.
        /// </summary>
        public bool IsPlaying(string name) => playing == name;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => name == state;
    }

    // Each state plays the clip of its name; normalizedTime grows by one per clip length.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        AnimatorStateInfo info;

        AnimationClip Clip(string state) => runtimeAnimatorController.animationClips.FirstOrDefault(c => c.name == state);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (Clip(stateName) == null) { Debug.LogWarning($"Animator.GotoState: State could not be found: {stateName}"); return; }
            info = new AnimatorStateInfo { state = stateName, normalizedTime = normalizedTime };
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => info;
        // Playback of a recording; nothing is recorded here, so there is nothing to stop.
        public void StopPlayback() { }
        internal override void Tick(float deltaTime)
        {
            if (info.state != null) info.normalizedTime += deltaTime / Clip(info.state).length;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip source;
        public AudioClip clip { get => source; set { source = value; Stop(); } }
        public float time { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Pause() => isPlaying = false;
        public void Stop() { isPlaying = false; time = 0; }
        internal override void Tick(float deltaTime)
        {
            if (!isPlaying) return;
            time += deltaTime;
            if (time >= clip.length) Stop();
        }
    }
}
