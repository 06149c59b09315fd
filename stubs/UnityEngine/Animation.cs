// Stand-in for Unity's Animator, Camera and renderers: written for this project, not Unity's code.
// No real animation and no rendering: the one placeholder clip is locomotion driven by the Forward, Strafe and Turn floats.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Avatar : Object { }
    public class Mesh : Object { }
    public class Material : Object { }

    public class Animator : Behaviour
    {
        /// <summary>Speed of the placeholder locomotion clip at 1: units a second, and degrees a second of turn.</summary>
        public const float RunSpeed = 3.5f, TurnSpeed = 180f;
        static readonly int _forward = StringToHash("Forward"), _strafe = StringToHash("Strafe"), _turn = StringToHash("Turn");

        Dictionary<int, float> _floats = new Dictionary<int, float>();
        Dictionary<int, int> _ints = new Dictionary<int, int>();
        Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        public bool applyRootMotion;
        public Avatar avatar;
        public Vector3 deltaPosition { get; private set; } = Vector3.zero;
        public Quaternion deltaRotation { get; private set; } = Quaternion.identity;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void SetFloat(string name, float value) { _floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { _floats[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return _floats.TryGetValue(id, out float v) ? v : 0; }
        public void SetInteger(string name, int value) { _ints[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { _ints[id] = value; }
        public int GetInteger(string name) { return _ints.TryGetValue(StringToHash(name), out int v) ? v : 0; }
        public void SetBool(string name, bool value) { _bools[StringToHash(name)] = value; }
        public bool GetBool(string name) { return _bools.TryGetValue(StringToHash(name), out bool v) && v; }

        /// <summary>One step of the placeholder locomotion clip.</summary>
        internal void Step(float dt)
        {
            deltaPosition = (transform.forward * GetFloat(_forward) + transform.right * GetFloat(_strafe)) * RunSpeed * dt;
            deltaRotation = Quaternion.AngleAxis(GetFloat(_turn) * TurnSpeed * dt, transform.up);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.Live<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        /// <summary>Pinhole projection onto Screen.width x Screen.height; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            return new Vector3(Screen.width / 2f + p.x / z * f, Screen.height / 2f + p.y / z * f, p.z);
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool _enabled = true;
        [SerializeField] private Material[] _materials = new Material[0];
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public Material[] materials { get { return _materials; } set { _materials = value; } }
        public Material[] sharedMaterials { get { return _materials; } set { _materials = value; } }
        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { _materials = new[] { value }; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
        public Mesh sharedMesh;
    }
}
