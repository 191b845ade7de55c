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
    // How much of its slide time the running (or last) slide has covered.
    private float mTimer;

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
            // The slide the other way covers only what the last one covered.
            mTimer = slideTime - mTimer;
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
        while (mTimer < slideTime)
        {
            // This frame's share of the slide time; slideSpeed is the move per 0.01 s.
            float step = Mathf.Min(Time.deltaTime, slideTime - mTimer);
            mTimer += step;
            if (bSlideOut)
            {
                transform.Translate(Vector3.left * slideSpeed * step / 0.01f);
            }
            else
            {
                transform.Translate(Vector3.right * slideSpeed * step / 0.01f);
            }
            yield return null;
        }
        bSlideOut = !bSlideOut;
    }
}
