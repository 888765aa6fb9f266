using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 示例脚本
/// </summary>
public class testGrey : MonoBehaviour
{
    /// <summary>
    /// 状态改变测试
    /// </summary>
    public bool ontest;
    /// <summary>
    /// 是否是文本
    /// </summary>
    public bool isText;

    /// <summary>
    /// Image组件
    /// </summary>
    private Image image;
    /// <summary>
    /// text组件
    /// </summary>
    private Text text;

    void Awake()
    {
        // Needs a child named "Image" with an Image component. Otherwise Find returns null and
        // GetComponent throws.
        image = transform.Find("Image").GetComponent<Image>();
        text = GetComponent<Text>();
        ImageGrey.OnImageGrey(image);
    }

    void Update()
    {
    }
}
