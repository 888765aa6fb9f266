/*
 * Moves the main camera vertically as the attached ScrollRect scrolls, mapping the content's
 * anchored y to a camera y along a quadratic curve.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropCameraScroll : UIBehaviour
{
    ScrollRect scrollRect;
    float tempMin;  //滚动视图最小Y值 
    float tempMax;  //滚动视图最大Y值
    float D_value; //滚动总距离 
    float MaxTop = 97;//当 滚动视图滚动完时，Camera.m_caneraVec.y 的值；
    float NormalTop;//滚动视图事初始，Camera.m_caneraVec.y 的值
    float D_value_top; //计算滚动条滚动时，camera.y = m_caneraVec.y 值的  总变化值
    /// <summary>
    /// Its x and z stay 0, so every scroll places the camera at x 0 and z 0.
    /// </summary>
    Vector3 _caneraVec = new Vector3(0, 0, 0);
    Camera mainCamera;
    protected override void Awake()
    {
        scrollRect = GetComponent<ScrollRect>();
        scrollRect.onValueChanged.AddListener(OnScrolled);
        tempMax = Screen.height;
        tempMin = 24542;
        //滚动总距离
        D_value = tempMin;
        // NormalTop is never assigned, so it is 0 and the span equals MaxTop, 97.
        D_value_top = MaxTop - NormalTop;

        mainCamera = Camera.main;
    }
    void OnScrolled(Vector2 pos)
    {
        /**
         * 前面比例是camera当前的y值相对camera变化范围的比例
         */
        float b = scrollRect.content.anchoredPosition.y / D_value;
        float c = D_value_top * b;
        // With b as content y over D_value, camera y is 97 - 97·b² + NormalTop. A content y of 0
        // gives 97, half of D_value gives 72.75, and all of D_value gives 0.
        _caneraVec.y = D_value_top - c * b + NormalTop;//缓动
        /**
         *  c * b   ==  camera当前变化值
         */
        mainCamera.transform.position = _caneraVec;
    }

}
