/*
 * Cycles an Image through a sprite list: alpha fades from 1 to 0.1, the sprite swaps, alpha rises
 * back to 1, and the coroutine then starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class StoreImageFade : MonoBehaviour
{
    [SerializeField]
    private Image _ChangeImg;

    [SerializeField]
    private Sprite[] _Sprs;

    /// <summary>
    /// The first swap shows _Sprs[1]; with three sprites the order runs 1, 2, 0, 1 and so on.
    /// </summary>
    private int spriteVal = 1;

    [SerializeField]
    private float delayTime;

    private void OnEnable()
    {
        StartCoroutine(ChangeImg());
    }

    private IEnumerator ChangeImg()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.1f, "time", 2.0f + delayTime, "onupdate", "FadeValues", "onupdatetarget", gameObject));
        // This waits 0.1 s longer than the fade-out tween so the sprite swaps only after the fade
        // ends.
        yield return new WaitForSeconds(2.1f + delayTime);
        _ChangeImg.sprite = _Sprs[spriteVal];
        spriteVal++;
        if (spriteVal >= _Sprs.Length)
        {
            spriteVal = 0;
        }
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.1f, "to", 1.0f, "time", 1.5f + delayTime, "onupdate", "FadeValues", "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.75f + delayTime);
        StartCoroutine(ChangeImg());
    }

    public void FadeValues(float val)
    {
        _ChangeImg.color = new Color(1, 1, 1, val);
    }
}
