/*
 * On start, writes the texture as JPEG at the set quality to filePath, then destroys its own
 * object.
 */
using System.IO;
using UnityEngine;

public class TextureFileSaver : MonoBehaviour
{
    public Texture2D texture;
    public string filePath;
    public int quality;

    void Start()
    {
        File.WriteAllBytes(filePath, texture.EncodeToJPG(quality));
        Destroy(gameObject);
    }
}
