/*
 * Blits each rendered camera frame through material into the destination as a full-screen effect.
 */
using UnityEngine;

public class runAsImage : MonoBehaviour
{
    public Material material;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }
}
