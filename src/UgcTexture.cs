using System;
using System.IO;
using UnityEngine;
using System.Collections;

/// <summary>
/// Ugc texture.
/// </summary>
[Serializable]
public class UgcTexture
{
    /// <summary>
    /// The basic event handler.
    /// </summary>
    public delegate void BasicEventHandler(UgcTexture ugcTexture);

    /// <summary>
    /// Occurs when texture changed.
    /// </summary>
    public event BasicEventHandler TextureChanged;

    /// <summary>
    /// Gets the texture.
    /// </summary>
    public Texture2D Texture
    {
        get
        {
            return texture;
        }

        private set
        {
            // The event fires only when the reference actually changes, so assigning the same
            // texture twice raises TextureChanged once. The texture replaced is destroyed.
            if (texture != value)
            {
                if (texture != null)
                {
                    UnityEngine.Object.Destroy(texture);
                }
                texture = value;

                UnityEngine.Debug.LogFormat("Texture Changed");
                if (TextureChanged != null)
                {
                    TextureChanged(this);
                }
            }
        }
    }

    /// <summary>
    /// Gets the name of the texture file.
    /// </summary>
    /// <value>The name of the texture file.</value>
    public string TextureFileName
    {
        get
        {
            // The file name is always the identifier plus ".jpg"; the default "image" gives
            // "image.jpg".
            return identifier + ".jpg";
        }
    }

    /// <summary>
    /// Texture Loader.
    /// </summary>
    public class TextureLoader : MonoBehaviour
    {
        /// <summary>
        /// The basic event handler.
        /// </summary>
        public delegate void BasicEventHandler(TextureLoader textureLoader);

        /// <summary>
        /// Occurs when completed.
        /// </summary>
        public event BasicEventHandler Completed;

        /// <summary>
        /// Gets the texture.
        /// </summary>
        /// <value>The texture.</value>
        public Texture Texture
        {
            get
            {
                return texture;
            }
        }

        /// <summary>
        /// Start does not run inside AddComponent, so url and the Completed handler set by the
        /// creator are in place before loading begins. The loader destroys its own GameObject when
        /// it finishes.
        /// </summary>
        private IEnumerator Start()
        {
            UnityEngine.Debug.LogFormat("Load texture {0}", url);
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                texture = www.texture;
            }
            else
            {
                UnityEngine.Debug.LogWarningFormat("Loading failed, error: {0}", www.error);
            }

            // Raised on success and on failure alike. After a failed load Texture is null, so
            // listeners must check it.
            if (Completed != null)
            {
                Completed(this);
            }

            Destroy(gameObject);
        }

        Texture texture;

        public string url = string.Empty;
    }

    /// <summary>
    /// Reads from file.
    /// </summary>
    /// <param name="filePath">File path.</param>
    [ContextMenu("Read from File")]
    public void ReadFromFile(string filePath)
    {
        if (File.Exists(filePath))
        {
            // The 2x2 size is only a starting size, because LoadImage resizes the texture to the
            // decoded image. Mipmaps are enabled.
            Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, true);
            texture.LoadImage(File.ReadAllBytes(filePath));
            Texture = texture;
        }
        else
        {
            UnityEngine.Debug.LogWarningFormat("{0} reading from file failed, file not exist: {1}", this, filePath);
        }
    }

    /// <summary>
    /// Writes to file.
    /// </summary>
    /// <param name="filePath">File path.</param>
    public void WriteToFile(string filePath)
    {
        if (Texture != null)
        {
            // Does nothing when there is no texture. Otherwise the write is handed to a separate
            // saver object at quality 80, which is kept across scene loads.
            TextureFileSaver textureFileSaver = new GameObject(string.Format("{0} texture file saver", identifier)).AddComponent<TextureFileSaver>();
            textureFileSaver.texture = Texture;
            textureFileSaver.filePath = filePath;
            textureFileSaver.quality = 80;
            UnityEngine.Object.DontDestroyOnLoad(textureFileSaver.gameObject);
        }
    }

    /// <summary>
    /// Loads from file.
    /// </summary>
    /// <param name="filePath">File path.</param>
    public void LoadFromFile(string filePath)
    {
        // Asynchronous: Texture changes later, in the completion handler, and only if the load
        // succeeded. A failed load leaves the current texture unchanged.
        TextureLoader textureLoader = new GameObject(string.Format("{0} Texture Loader", identifier))
            .AddComponent<TextureLoader>();
        textureLoader.url = "file:///" + new Uri(filePath).AbsolutePath;

        textureLoader.Completed += HandleTextureLoaderCompleted;
    }

    /// <summary>
    /// Textures the loader completed.
    /// </summary>
    /// <param name="textureLoader">Texture loader.</param>
    void HandleTextureLoaderCompleted(TextureLoader textureLoader)
    {
        if (textureLoader.Texture != null)
        {
            Texture = textureLoader.Texture as Texture2D;
        }
    }

    /// <summary>
    /// Deletes the texture.
    /// </summary>
    public void DeleteTexture()
    {
        if (Texture != null)
        {
            // The native texture is destroyed before the reference is dropped. Setting the
            // reference to null raises TextureChanged.
            UnityEngine.Object.Destroy(Texture);
            Texture = null;
        }
    }

    /// <summary>
    /// Not serialized; only the identifier persists with this object.
    /// </summary>
    [NonSerialized]
    Texture2D texture;

    public string identifier = "image";
}
