// Stand-in for the Unity engine (UnityEngine), second half: assets, the Resources folder, WWW and the
// plain value types and statics the scripts call. Not the engine; nothing here renders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Assets carry only the fields the scripts read. Resources.Load finds a file by name in the
    /// copied Resources folder and builds an asset from its extension. It caches that asset per
    /// file path and returns it only when it is of the asked type. .asset files fill a
    /// ScriptableObject's fields by reflection from "name: value" and "- item" lines.
    /// </summary>
    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class GUISkin : ScriptableObject
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unity gives null for a shader name it cannot find; this stub always returns a new Shader
        /// that carries the name.
        /// </summary>
        public static Shader Find(string aName)
        {
            return new Shader { name = aName };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        private readonly Dictionary<string, Vector2> myOffsets = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(Shader aShader)
        {
            shader = aShader;
        }

        public void SetTextureOffset(string aName, Vector2 anOffset)
        {
            myOffsets[aName] = anOffset;
        }

        public Vector2 GetTextureOffset(string aName)
        {
            return myOffsets.TryGetValue(aName, out Vector2 lOffset) ? lOffset : new Vector2(0f, 0f);
        }
    }

    /// <summary>
    /// Reads the Resources folder copied beside the build output. A path that is not there gives null.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> ourCache = new Dictionary<string, Object>();

        public static Object Load(string aPath)
        {
            return Load(aPath, typeof(Object));
        }

        public static T Load<T>(string aPath) where T : Object
        {
            return Load(aPath, typeof(T)) as T;
        }

        public static Object Load(string aPath, Type aType)
        {
            string lFolder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(aPath));
            string lName = Path.GetFileName(aPath);
            if (!Directory.Exists(lFolder))
                return null;
            foreach (string lFile in Directory.GetFiles(lFolder).Where(f => Path.GetFileNameWithoutExtension(f) == lName))
            {
                if (!ourCache.TryGetValue(lFile, out Object lAsset))
                {
                    lAsset = Read(lFile, aType);
                    if (lAsset == null)
                        continue;
                    lAsset.name = lName;
                    ourCache[lFile] = lAsset;
                }
                if (aType.IsInstanceOfType(lAsset))
                    return lAsset;
            }
            return null;
        }

        /// <summary>Every living object of the type, inactive ones too, in an array of that type.</summary>
        public static Object[] FindObjectsOfTypeAll(Type aType)
        {
            List<Object> lFound = Object.ourLiving.Where(aType.IsInstanceOfType).ToList();
            Object[] lArray = (Object[])Array.CreateInstance(aType, lFound.Count);
            lFound.CopyTo(lArray);
            return lArray;
        }

        private static Object Read(string aFile, Type aType)
        {
            switch (Path.GetExtension(aFile))
            {
                case ".xml":
                case ".txt":
                case ".json":
                    return new TextAsset { text = File.ReadAllText(aFile) };
                case ".png":
                    return new Texture2D();
                case ".mat":
                    return new Material();
                case ".asset":
                    return typeof(ScriptableObject).IsAssignableFrom(aType) ? ReadAsset(aFile, aType) : null;
            }
            return null;
        }

        // Unity's .asset layout, less what no caller reads: "name: value" lines and "- item" lists.
        private static Object ReadAsset(string aFile, Type aType)
        {
            Object lAsset = (Object)Activator.CreateInstance(aType);
            FieldInfo lListField = null;
            List<string> lItems = new List<string>();
            foreach (string lLine in File.ReadAllLines(aFile).Select(l => l.Trim()).Append(""))
            {
                if (lListField != null && lLine.StartsWith("- "))
                {
                    lItems.Add(lLine.Substring(2).Trim());
                    continue;
                }
                if (lListField != null)
                {
                    Type lElement = lListField.FieldType.GetElementType();
                    Array lArray = Array.CreateInstance(lElement, lItems.Count);
                    for (int i = 0; i < lItems.Count; i++)
                        lArray.SetValue(Convert(lItems[i], lElement), i);
                    lListField.SetValue(lAsset, lArray);
                    lListField = null;
                    lItems.Clear();
                }
                int lColon = lLine.IndexOf(':');
                FieldInfo lField = lColon > 0 ? aType.GetField(lLine.Substring(0, lColon).Trim()) : null;
                string lValue = lColon > 0 ? lLine.Substring(lColon + 1).Trim() : "";
                if (lField == null)
                    continue;
                if (lField.FieldType.IsArray)
                    lListField = lField;
                else
                    lField.SetValue(lAsset, Convert(lValue, lField.FieldType));
            }
            return lAsset;
        }

        private static object Convert(string aValue, Type aType)
        {
            if (aType == typeof(bool))
                return aValue == "1" || aValue.ToLowerInvariant() == "true";
            return System.Convert.ChangeType(aValue, aType, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A real HTTP request, done when constructed: GET, or POST when given data.</summary>
    public class WWW
    {
        private static readonly HttpClient ourClient = new HttpClient(new HttpClientHandler { UseProxy = false });
        public string error;
        public string text = "";
        /// <summary>A texture of the answer when the request succeeded; nothing is decoded.</summary>
        public Texture2D texture;

        public WWW(string anUrl) : this(anUrl, null)
        {
        }

        /// <summary>
        /// Unity's WWW downloads in the background while the caller yields on it; this constructor
        /// blocks the calling thread on .Result until the answer has come.
        /// </summary>
        public WWW(string anUrl, byte[] somePostData)
        {
            try
            {
                HttpResponseMessage lResponse = somePostData == null ? ourClient.GetAsync(anUrl).Result : ourClient.PostAsync(anUrl, new ByteArrayContent(somePostData)).Result;
                text = lResponse.Content.ReadAsStringAsync().Result;
                if (!lResponse.IsSuccessStatusCode)
                    error = (int)lResponse.StatusCode + " " + lResponse.ReasonPhrase;
                else
                    texture = new Texture2D();
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions ourOptions = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string aJson)
        {
            return JsonSerializer.Deserialize<T>(aJson, ourOptions);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float aX, float aY)
        {
            x = aX;
            y = aY;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float aX, float aY, float aZ)
        {
            x = aX;
            y = aY;
            z = aZ;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>Keeps the Euler angles it was made from, each in [0, 360).</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(float aX, float aY, float aZ)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(aX), Wrap(aY), Wrap(aZ)) };
        }

        private static float Wrap(float anAngle)
        {
            return ((anAngle % 360f) + 360f) % 360f;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;

        public static Color white { get { return new Color { r = 1f, g = 1f, b = 1f }; } }
        public static Color black { get { return new Color(); } }
    }

    public enum Space
    {
        World,
        Self
    }

    public enum SystemLanguage
    {
        English,
        French,
        German,
        Unknown
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }
    }

    public static class Time
    {
        /// <summary>
        /// In Unity this is a read-only property the engine updates each frame. Here it is a plain
        /// field that stays 0 until the host sets it, so MasterAudio fades don't move before then.
        /// </summary>
        public static float deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real screen width; this stub starts at a fixed 800.
        /// </summary>
        public static int width = 800;
    }

    public static class Random
    {
        private static readonly System.Random ourRandom = new System.Random();

        public static int Range(int aMin, int aMax)
        {
            return ourRandom.Next(aMin, aMax);
        }
    }

    public static class Application
    {
        /// <summary>The device's language; the host sets it.</summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity returns the stored string, or "" for a key that is not set; this stub returns ""
        /// for every key.
        /// </summary>
        public static string GetString(string aKey)
        {
            return "";
        }
    }

    public static class Debug
    {
        public static void Log(object aMessage)
        {
            Console.WriteLine(aMessage);
        }

        public static void LogWarning(object aMessage)
        {
            Console.WriteLine("Warning: " + aMessage);
        }

        public static void LogError(object aMessage)
        {
            Console.WriteLine("Error: " + aMessage);
        }
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Color contentColor;
    }

    public class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static void BeginVertical(string aStyle, params GUILayoutOption[] someOptions)
        {
        }

        public static void EndVertical()
        {
        }

        /// <summary>True once for a button whose click the host queued.</summary>
        public static bool Button(string aText, params GUILayoutOption[] someOptions)
        {
            Engine.ourDrawn.Add("Button: " + aText);
            return Engine.ourClicks.Remove(aText);
        }

        public static void Label(string aText, params GUILayoutOption[] someOptions)
        {
            Engine.ourDrawn.Add("Label: " + aText);
        }

        public static GUILayoutOption Width(float aWidth)
        {
            return new GUILayoutOption();
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
