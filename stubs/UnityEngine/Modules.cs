// Stand-in for the Unity modules that src/ calls (no engine, device or renderer on these machines): physics
// bodies, particles, camera, audio (a log line), textures through StbImageSharp / StbImageWriteSharp, WWW for
// file URLs, Resources from JSON files, Application, Debug and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine;

public enum ForceMode
{
    Force = 0,
    Impulse = 1,
    VelocityChange = 2,
    Acceleration = 5
}

/// <summary>
/// Forces and torques are applied at the next fixed step, which then applies drag and moves the body.
/// Inertia is taken as the mass; there is no gravity or collision.
/// </summary>
public class Rigidbody : Component
{
    public Vector3 velocity;
    public Vector3 angularVelocity;
    public float mass = 1;
    public float drag;
    public float angularDrag = 0.05f;
    Vector3 velocityChange;
    Vector3 angularVelocityChange;

    public Vector3 position { get => transform.position; set => transform.position = value; }

    Vector3 Change(Vector3 amount, ForceMode mode)
    {
        float scale = mode == ForceMode.Force ? Time.fixedDeltaTime / mass : mode == ForceMode.Acceleration ? Time.fixedDeltaTime
            : mode == ForceMode.Impulse ? 1 / mass : 1;
        return amount * scale;
    }

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocityChange += Change(force, mode);

    public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocityChange += Change(torque, mode);

    internal void Simulate(float deltaTime)
    {
        velocity = (velocity + velocityChange) * Mathf.Clamp01(1 - drag * deltaTime);
        angularVelocity = (angularVelocity + angularVelocityChange) * Mathf.Clamp01(1 - angularDrag * deltaTime);
        velocityChange = angularVelocityChange = Vector3.zero;
        position += velocity * deltaTime;
    }
}

public class ParticleSystem : Component
{
    /// <summary>
    /// This stub stores the multiplier but never emits over time, unlike Unity's emission module,
    /// which spawns particles at rateOverTime scaled by it.
    /// </summary>
    float rateOverTimeMultiplier = 1;

    public int particleCount { get; private set; }

    public EmissionModule emission => new EmissionModule(this);

    /// <summary>
    /// Unlike Unity, where particleCount falls as particles die, here it only ever grows by the
    /// counts passed to Emit.
    /// </summary>
    public void Emit(int count) => particleCount += count;

    public struct EmissionModule
    {
        readonly ParticleSystem system;

        internal EmissionModule(ParticleSystem system)
        {
            this.system = system;
        }

        public float rateOverTimeMultiplier
        {
            get => system.rateOverTimeMultiplier;
            set => system.rateOverTimeMultiplier = value;
        }
    }
}

/// <summary>
/// A perspective camera on a 1920 x 1080 screen.
/// </summary>
public class Camera : Behaviour
{
    public float fieldOfView = 60;
    public int pixelWidth = 1920;
    public int pixelHeight = 1080;

    public static Camera main => StandInLoop.Components<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.gameObject.tag == "MainCamera");

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        float halfHeight = local.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
        float halfWidth = halfHeight * pixelWidth / pixelHeight;
        return new Vector3((local.x / halfWidth + 1) * pixelWidth / 2, (local.y / halfHeight + 1) * pixelHeight / 2, local.z);
    }
}

public class AudioClip : Object
{
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
    {
        // Unlike Unity, which makes a clip of the given samples, channels and frequency, this stub
        // keeps only the name and ignores the other arguments.
        return new AudioClip { name = name };
    }
}

public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip, float volumeScale = 1)
    {
        Debug.LogFormat("PlayOneShot {0} at volume {1}", clip, volumeScale);
    }
}

public class CanvasGroup : Behaviour
{
    public float alpha = 1;
}

public class Texture : Object
{
    public int width { get; internal set; }

    public int height { get; internal set; }
}

public enum TextureFormat
{
    RGB24 = 3,
    RGBA32 = 4
}

public class Texture2D : Texture
{
    internal byte[] pixels;

    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
    {
        this.width = width;
        this.height = height;
        // Unlike Unity, this stub ignores textureFormat and mipChain and always keeps four bytes
        // per pixel, even for RGB24.
        pixels = new byte[width * height * 4];
    }
}

public static class ImageConversion
{
    /// <summary>
    /// Resizes the texture to the decoded image; false when the data is no image.
    /// </summary>
    public static bool LoadImage(this Texture2D texture, byte[] data)
    {
        try
        {
            var image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            texture.width = image.Width;
            texture.height = image.Height;
            texture.pixels = image.Data;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public static byte[] EncodeToJPG(this Texture2D texture, int quality = 75)
    {
        using (var stream = new MemoryStream())
        {
            new ImageWriter().WriteJpg(texture.pixels, texture.width, texture.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
            return stream.ToArray();
        }
    }
}

/// <summary>
/// Only file URLs: "file:////tmp/a.jpg" is the file /tmp/a.jpg. Other URLs end with an error.
/// </summary>
public class WWW : CustomYieldInstruction
{
    public WWW(string url)
    {
        string path = "/" + Uri.UnescapeDataString(url.Substring(url.IndexOf(':') + 1).TrimStart('/'));
        if (!url.StartsWith("file:"))
        {
            error = "Only file URLs can be loaded here: " + url;
        }
        else if (!File.Exists(path))
        {
            error = "Couldn't open file " + path;
        }
        else
        {
            bytes = File.ReadAllBytes(path);
        }
    }

    public string error { get; }

    readonly byte[] bytes = new byte[0];

    public Texture2D texture
    {
        get
        {
            var texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            texture.LoadImage(bytes);
            return texture;
        }
    }

    /// <summary>
    /// Unlike Unity's WWW, which loads in the background, this stub reads the file in the
    /// constructor, so a yield on it ends at once.
    /// </summary>
    public override bool keepWaiting => false;
}

public static class Resources
{
    public static T Load<T>(string path) where T : Object
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        return File.Exists(file) ? (T)Read(typeof(T), JsonDocument.Parse(File.ReadAllText(file)).RootElement) : null;
    }

    /// <summary>
    /// Field names as Unity serializes them ("m_Name" is the name), enums as numbers, nested assets inline, lists.
    /// </summary>
    static object Read(Type type, JsonElement json)
    {
        if (type == typeof(string))
        {
            return json.GetString();
        }
        if (type.IsEnum)
        {
            return Enum.ToObject(type, json.GetInt64());
        }
        if (type.IsPrimitive)
        {
            return Convert.ChangeType(json.ToString(), type, CultureInfo.InvariantCulture);
        }
        if (typeof(IList).IsAssignableFrom(type))
        {
            var list = (IList)Activator.CreateInstance(type);
            foreach (var item in json.EnumerateArray())
            {
                list.Add(Read(type.GetGenericArguments()[0], item));
            }
            return list;
        }
        object value = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type);
        foreach (var property in json.EnumerateObject())
        {
            if (property.Name == "m_Name")
            {
                ((Object)value).name = property.Value.GetString();
            }
            else
            {
                var field = Serialization.Fields(type).FirstOrDefault(f => f.Name == property.Name);
                field?.SetValue(value, Read(field.FieldType, property.Value));
            }
        }
        return value;
    }
}

public enum SystemLanguage
{
    Chinese,
    English,
    French,
    German,
    Japanese,
    Korean,
    Spanish
}

public enum LogType
{
    Error,
    Warning,
    Log,
    Exception
}

public static class Application
{
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static event LogCallback logMessageReceived;

    /// <summary>
    /// Unlike Unity, which gives a per-user folder of the operating system, this stub uses a folder
    /// beside the running program.
    /// </summary>
    public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "PersistentData");

    /// <summary>
    /// The language of the current culture; English when it names none of these.
    /// </summary>
    public static SystemLanguage systemLanguage =>
        Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.English;

    internal static void Log(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

    internal static void ClearListeners() => logMessageReceived = null;
}

public static class Debug
{
    static void Write(LogType type, object message, string stackTrace = "")
    {
        string text = message == null ? "Null" : message.ToString();
        Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
        Application.Log(text, stackTrace, type);
    }

    public static void Log(object message) => Write(LogType.Log, message);

    public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));

    public static void LogWarning(object message) => Write(LogType.Warning, message);

    public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));

    public static void LogError(object message) => Write(LogType.Error, message);

    public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field, Inherited = true)]
public abstract class PropertyAttribute : Attribute
{
}

public sealed class SpaceAttribute : PropertyAttribute
{
}

public sealed class HeaderAttribute : PropertyAttribute
{
    public HeaderAttribute(string header)
    {
    }
}

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ContextMenu : Attribute
{
    public ContextMenu(string itemName)
    {
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    internal readonly Type type;

    public RequireComponent(Type requiredComponent)
    {
        type = requiredComponent;
    }
}
