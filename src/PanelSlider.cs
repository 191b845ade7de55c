using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelSlider : MonoBehaviour
{
    public Button button;
    public float slideSpeed = 1f;
    public float slideTime = 1000f;
    
    private bool bSlideOut = true;
    private Coroutine co;

    void Awake()
    {
        button.onClick.AddListener(OnButtonClick);
    }

    void OnButtonClick()
    {
        if (co != null)
        {
            StopCoroutine(co);
            co = null;
            bSlideOut = !bSlideOut;
        }

        if (bSlideOut)
        {
            co = StartCoroutine(Slide(bSlideOut));
        }
        else if (!bSlideOut)
        {
            co = StartCoroutine(Slide(bSlideOut));
        }
    }

    IEnumerator Slide(bool bSlideOut)
    {
        yield return null;
        for (float timer = 0; timer < slideTime; timer += 0.01f)
        {
            if (bSlideOut)
            {
                transform.Translate(Vector3.left * slideSpeed);
            }
            else
            {
                transform.Translate(Vector3.right * slideSpeed);
            }
            yield return new WaitForSeconds(0.01f);
        }
        bSlideOut = !bSlideOut;
    }
}
