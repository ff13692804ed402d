// Stand-in for the Unity engine's player services (UnityEngine), which can't be had here:
// application paths and language, resources, the log, time, keys and the inspector attributes.
// It plays the device: isEditor is false.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Application, Resources, Debug, Time and Input answer from the machine, files beside the
    /// program, the shared log and keys pressed.
    /// </summary>
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, Slovak,
        Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "space-delivery");

        /// <summary>A folder that exists; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(DataPath).FullName; }
            set { DataPath = value; }
        }

        public static bool isEditor { get { return false; } }

        /// <summary>The machine's UI language, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo Culture = CultureInfo.CurrentUICulture;
                while (!Culture.IsNeutralCulture && Culture.Parent != Culture)
                {
                    Culture = Culture.Parent;
                }
                SystemLanguage Language;
                return Enum.TryParse(Culture.EnglishName.Split(' ')[0], out Language) ? Language : SystemLanguage.English;
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            // Unity ends the player here; this stub only logs and raises a flag for the host.
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.&lt;any extension&gt; beside the program, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored: any matching file comes back as a TextAsset, whereas
            // Unity returns null when the asset isn't of that type.
            string Folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string File = Directory.Exists(Folder) ? Directory.GetFiles(Folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return File == null ? null : new TextAsset(System.IO.File.ReadAllText(File));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.Add(message == null ? "Null" : message.ToString());
        }

        public static void LogException(Exception exception)
        {
            Log(exception.GetType().Name + ": " + exception.Message);
        }

        /// <summary>There is no renderer to draw on.</summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    public static class Time
    {
        /// <summary>Every frame lasts 1/60 s.</summary>
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.PressedKeys.Contains(key);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
