/*
 * Greys out UI images, text, sprites and renderers by giving them one of two shared materials
 * built from the Sprites/ImageGrey shader. Each On* method looks the shader up by name if it has
 * not been found yet, then assigns a material that is created on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// UGUI变灰
/// </summary>
public class ImageGrey
{
    static Queue<Material> materialQueue = new Queue<Material>();//材质队列
    private static Material _mat;
    private static Material _texMat;
    private static Shader ShaderGrey;

    /// <summary>
    /// 获取灰度材质球，若没有则创建
    /// </summary>
    /// <returns></returns>
    public static Material GetMaterial()
    {
        // Every Image, SpriteRenderer and Renderer greyed here shares this one material, so
        // changing it changes all of them. It is built from ShaderGrey, which an On* method must
        // have found first.
        if (_mat != null)
            return _mat;
        _mat = new Material(ShaderGrey);
        return _mat;
    }

    /// <summary>
    /// 给文本加变灰材质
    /// </summary>
    /// <returns></returns>
    public static Material GetTextMaterial()
    {
        if (_texMat != null)
            return _texMat;
        // Text gets its own material, separate from the one images use.
        _texMat = new Material(ShaderGrey);
        return _texMat;
    }

    public static void SetMaterial(Material mat)
    {
    }

    /// <summary>
    /// 给目标Image赋灰度材质球
    /// </summary>
    /// <param name="image"></param>
    public static void OnImageGrey(Image image)
    {
        if (ShaderGrey == null)
        {
            ShaderGrey = Shader.Find("Sprites/ImageGrey");
        }
        image.material = GetMaterial();
    }

    public static void OnTextGrey(Text text)
    {
        if (ShaderGrey == null)
        {
            ShaderGrey = Shader.Find("Sprites/ImageGrey");
        }
        text.material = GetTextMaterial();
    }

    public static void OnSpriteGrey(SpriteRenderer spriteRenderer)
    {
        if (ShaderGrey == null)
        {
            ShaderGrey = Shader.Find("Sprites/ImageGrey");
        }
        spriteRenderer.material = GetMaterial();
    }

    /// <summary>
    /// 更改目标renderer的材质球
    /// </summary>
    /// <param name="renderer"></param>
    public static void OnRendererGrey(Renderer renderer)
    {
        if (ShaderGrey == null)
        {
            ShaderGrey = Shader.Find("Sprites/ImageGrey");
        }
        renderer.material = GetMaterial();
    }
}
