// Stand-in for the Unity engine (not Unity's code): the built-in components, assets and settings
// that the game's scripts use. Nothing is drawn or heard; particles only keep a short lifetime.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = Vector3.one;

        Transform trParent;
        internal readonly List<Transform> lstChild = new List<Transform>();

        public Transform parent
        {
            get { return trParent; }
            set { SetParent(value); }
        }

        public int childCount { get { return lstChild.Count; } }

        public Transform GetChild(int index)
        {
            return lstChild[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 vctPos = position;
            if (trParent != null)
                trParent.lstChild.Remove(this);
            trParent = parent;
            if (trParent != null)
                trParent.lstChild.Add(this);
            // Only the world position is kept here; Unity also keeps the world rotation and scale.
            if (worldPositionStays)
                position = vctPos;
        }

        // The world position is the parent's plus the local one; rotation and scale of the parents do not move it.
        public Vector3 position
        {
            get { return trParent == null ? localPosition : trParent.position + localPosition; }
            set { localPosition = trParent == null ? value : value - trParent.position; }
        }

        public Quaternion rotation
        {
            get { return trParent == null ? localRotation : trParent.rotation * localRotation; }
            // Parent Euler angles are subtracted, where Unity multiplies by the parent's inverse
            // rotation; the two agree only for turns about a single axis.
            set { localRotation = trParent == null ? value : Quaternion.Euler(value.eulerAngles - trParent.rotation.eulerAngles); }
        }

        public void Rotate(Vector3 axis, float angle)
        {
            // The axis times the angle is taken as Euler angles, which matches Unity's turn about
            // an axis only for the x, y or z axis alone.
            localRotation = localRotation * Quaternion.Euler(axis * angle);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // relativeTo is ignored, so Space.World also turns about local axes, unlike Unity.
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60.0f;

        public Camera()
        {
            Engine.lstCamera.Add(this);
        }

        public static Camera main
        {
            // This gives the first camera made whose object is active, unlike Unity, which looks
            // for an enabled camera tagged MainCamera.
            get { return Engine.lstCamera.Find(Cam => Cam.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Projects a world point for a camera looking along +z: the view's bottom left is (0, 0),
        /// its top right (1, 1), and z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 vctRel = position - transform.position;
            float fHalfHeight = vctRel.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float fHalfWidth = fHalfHeight * Screen.width / Screen.height;
            return new Vector3(0.5f + vctRel.x / fHalfWidth / 2.0f, 0.5f + vctRel.y / fHalfHeight / 2.0f, vctRel.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material Mat;

        // Each renderer gets its own material the first time it is read, as Unity instances it.
        public Material material
        {
            get
            {
                if (Mat == null)
                    Mat = new Material { name = gameObject.name + " (Instance)" };
                return Mat;
            }
            set { Mat = value; }
        }
    }

    public class ParticleSystem : Component
    {
        public const float fLifeTime = 1.0f;

        double dEndTime = -1.0;

        // An inactive system plays nothing.
        public void Play()
        {
            if (gameObject.activeInHierarchy)
                dEndTime = Engine.dTime + fLifeTime;
        }

        public void Stop()
        {
            dEndTime = -1.0;
        }

        public bool IsAlive(bool withChildren)
        {
            if (Engine.dTime < dEndTime)
                return true;
            if (!withChildren)
                return false;
            foreach (ParticleSystem Child in GetComponentsInChildren<ParticleSystem>())
            {
                if (Child != this && Child.IsAlive(false))
                    return true;
            }
            return false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1.0f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public class Sprite : Object
    {
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.dTime; } }
        public static float deltaTime { get { return 1.0f / Engine.nFramesPerSecond; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, unlike Unity, which gives the real screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        internal const int nDefaultLevel = 2;
        internal static int nQualityLevel = nDefaultLevel;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            nQualityLevel = index;
        }

        public static int GetQualityLevel()
        {
            return nQualityLevel;
        }
    }

    /// <summary>
    /// Kept in a plain file, one "key=value" a line, at the path in the environment variable
    /// PLAYERPREFS_PATH (by default PlayerPrefs.txt in the user's application data folder).
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> dicInt = new Dictionary<string, int>();

        static string strFilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-stand-in", "PlayerPrefs.txt");
            }
        }

        public static bool HasKey(string key)
        {
            return dicInt.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int nValue;
            return dicInt.TryGetValue(key, out nValue) ? nValue : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            dicInt[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strFilePath)));
            List<string> lstLine = new List<string>();
            foreach (KeyValuePair<string, int> Pair in dicInt)
                lstLine.Add(Pair.Key + "=" + Pair.Value);
            File.WriteAllLines(strFilePath, lstLine);
        }

        internal static void Load()
        {
            dicInt.Clear();
            if (!File.Exists(strFilePath))
                return;
            foreach (string strLine in File.ReadAllLines(strFilePath))
            {
                int nSplit = strLine.IndexOf('=');
                int nValue;
                if (nSplit > 0 && int.TryParse(strLine.Substring(nSplit + 1), out nValue))
                    dicInt[strLine.Substring(0, nSplit)] = nValue;
            }
        }
    }

    /// <summary>
    /// Loads from the Resources folder beside the program: every file in the named folder, in
    /// name order, as an asset named after the file.
    /// </summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string strDir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(strDir))
                return new T[0];

            string[] arrFile = Directory.GetFiles(strDir);
            Array.Sort(arrFile, StringComparer.Ordinal);
            // Every file becomes a new T whatever its content or type, unlike Unity, which loads
            // only assets of type T.
            return Array.ConvertAll(arrFile, strFile => new T { name = Path.GetFileNameWithoutExtension(strFile) });
        }
    }
}
