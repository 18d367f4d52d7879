// A stand-in for the Unity engine, not Unity: settings, input, camera, 2D physics, sprites and sound
// as Solrotro uses them. It draws nothing, plays no sound and opens no window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Kept in a file under Application.persistentDataPath
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> itsValues;
        private static string itsPath;

        public static int GetInt(string theKey, int theDefault)
        {
            return Values().TryGetValue(theKey, out int theValue) ? theValue : theDefault;
        }

        public static void SetInt(string theKey, int theValue)
        {
            // This stub rewrites the file on every SetInt, while Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            Values()[theKey] = theValue;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(itsPath, itsValues.Select(p => p.Key + "=" + p.Value));
        }

        private static Dictionary<string, int> Values()
        {
            string thePath = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (thePath != itsPath)
            {
                itsPath = thePath;
                itsValues = new Dictionary<string, int>();
                foreach (string theLine in File.Exists(thePath) ? File.ReadAllLines(thePath) : new string[0])
                {
                    string[] theParts = theLine.Split('=');
                    if (theParts.Length == 2 && int.TryParse(theParts[1], out int theValue))
                    {
                        itsValues[theParts[0]] = theValue;
                    }
                }
            }
            return itsValues;
        }
    }

    public static class Application
    {
        // Set by the host, as Unity's build settings would
        public static string version { get; set; } = "";

        /// <summary>
        /// Always false here, whereas Unity returns true when running in the Editor.
        /// </summary>
        public static bool isEditor => false;

        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Solrotro");

        public static event Action quitting;

        public static void Quit()
        {
            // Only raises quitting here, and the process keeps running, unlike Unity's player,
            // which exits.
            quitting?.Invoke();
        }

        internal static void ResetQuitting()
        {
            quitting = null;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    // Opens no window: it keeps the size
    public static class Screen
    {
        public static int width { get; private set; } = 960;

        public static int height { get; private set; } = 720;

        // The display's size, a setting of the host
        public static Resolution currentResolution { get; set; }

        public static void SetResolution(int theWidth, int theHeight, bool isFullScreen)
        {
            // isFullScreen is ignored in this stub; Unity switches to full screen when it is true.
            width = theWidth;
            height = theHeight;
        }
    }

    // The mouse, set by the host for a frame
    public static class Input
    {
        private static readonly bool[] itsButtonDown = new bool[3];
        private static readonly bool[] itsButtonUp = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int theButton) => itsButtonDown[theButton];

        public static bool GetMouseButtonUp(int theButton) => itsButtonUp[theButton];

        public static void SetMouseButton(int theButton, bool isDown)
        {
            (isDown ? itsButtonDown : itsButtonUp)[theButton] = true;
        }

        internal static void EndFrame()
        {
            Array.Clear(itsButtonDown);
            Array.Clear(itsButtonUp);
        }
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        // Draws no pointer
        public static void SetCursor(Texture2D theTexture, Vector2 theHotspot, CursorMode theMode)
        {
        }
    }

    // Orthographic only
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5f;

        /// <summary>
        /// Gives the first enabled, active camera, whereas Unity gives the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => EngineHost.Live<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 thePoint)
        {
            float theScale = 2f * orthographicSize / Screen.height;
            Vector3 theCenter = transform.position;
            return new Vector3(theCenter.x + (thePoint.x - Screen.width / 2f) * theScale, theCenter.y + (thePoint.y - Screen.height / 2f) * theScale, theCenter.z + thePoint.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 thePoint)
        {
            float theScale = Screen.height / (2f * orthographicSize);
            Vector3 theCenter = transform.position;
            return new Vector3(Screen.width / 2f + (thePoint.x - theCenter.x) * theScale, Screen.height / 2f + (thePoint.y - theCenter.y) * theScale, thePoint.z - theCenter.z);
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 thePoint)
        {
            return EngineHost.Live<Collider2D>().FirstOrDefault(c => c.OverlapPoint(thePoint));
        }
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 thePoint) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        public override bool OverlapPoint(Vector2 thePoint)
        {
            Vector3 theCenter = transform.position;
            return Math.Abs(thePoint.x - theCenter.x) <= size.x / 2f && Math.Abs(thePoint.y - theCenter.y) <= size.y / 2f;
        }
    }

    public class Texture2D : Object
    {
        private readonly Color[] itsPixels;

        public Texture2D(int theWidth, int theHeight)
        {
            width = theWidth;
            height = theHeight;
            itsPixels = new Color[theWidth * theHeight];
        }

        public int width { get; }

        public int height { get; }

        public Color[] GetPixels() => (Color[])itsPixels.Clone();

        public void SetPixels(Color[] thePixels)
        {
            thePixels.CopyTo(itsPixels, 0);
        }

        // Uploads nothing: there is no renderer
        public void Apply()
        {
        }
    }

    public enum SpriteMeshType
    {
        FullRect,
        Tight
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType)
        {
            return Create(theTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType, new Vector4());
        }

        // Refuses a rect outside its texture, as Unity does
        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder)
        {
            if (theRect.x < 0 || theRect.y < 0 || theTexture.width < theRect.x + theRect.width || theTexture.height < theRect.y + theRect.height)
            {
                throw new ArgumentException("Could not create sprite: the rect is outside the texture");
            }
            // The returned sprite keeps none of its arguments, unlike Unity's, which exposes its
            // texture, rect and pivot.
            return new Sprite();
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size;
        public Color color = new Color(1f, 1f, 1f);
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    // Plays nothing: it records each clip and the volume it would play at
    public class AudioSource : Behaviour
    {
        public readonly List<(AudioClip theClip, float theVolume)> playedShots = new List<(AudioClip, float)>();

        public void PlayOneShot(AudioClip theClip, float theVolumeScale)
        {
            playedShots.Add((theClip, theVolumeScale * AudioListener.volume));
        }
    }
}
