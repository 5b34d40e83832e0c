/*
 * Turns a target model about its Y axis while the user drags on this object, by registering a
 * drag-move callback on a DragEvent that is either reused or added here.
 */
using UnityEngine;

/// <summary>
/// 對指定對象 根據拖拽進度 使物件進行旋轉
/// 
/// </summary>
public class ModelRotateComponent : MonoBehaviour
{
    private GameObject m_tarModel;
    private float m_oldv2x;
    private float m_RotateSpeed;

    private float BaseScreenWidth = 960f;
    void Awake()
    {
        Component[] ccList = this.GetComponents<Component>();
        foreach (var item in ccList)
        {
            if (item.GetType().ToString() == this.GetType().ToString())
            {
                if (item.GetHashCode() != this.GetHashCode())
                {
                    Debug.LogError("Gameobject：" + this.name + "上的腳本：" + item.GetType().ToString() + "重複Add，已將重複Add的刪除");
                    GameObject.Destroy(item);
                }
            }
        }
    }

    public void SetRotateModel(GameObject i_model, float speed = 10)
    {
        // Speed is scaled by screen width against 960, so the default 10 becomes 20 on a 1920-wide
        // screen.
        speed = speed * Screen.width / BaseScreenWidth;
        m_tarModel = i_model;
        m_RotateSpeed = speed;
        m_oldv2x = 0;
        if (this.gameObject.GetComponent<DragEvent>() == null)
        {
            this.gameObject.AddComponent<DragEvent>().SetDragEvent<int>(1, null, null, DragingHeroModel);
        }
        else
        {
            this.gameObject.GetComponent<DragEvent>().SetDragEvent<int>(1, null, null, DragingHeroModel);
        }
    }

    void DragingHeroModel(Vector2 v2, float time,int i)
    {
        if (m_tarModel != null)
        {
            // Only the drag direction matters: each drag event rotates by a fixed step, positive
            // when x fell since the last event and negative otherwise, including when x did not
            // change.
            if (m_oldv2x - v2.x > 0)
            {
                m_tarModel.transform.Rotate(0f, m_RotateSpeed, 0f);
            }
            else
            {
                m_tarModel.transform.Rotate(0f, -m_RotateSpeed, 0f);
            }
        }
        m_oldv2x = v2.x;
    }
}
