/*
 * Shows a floating tip text. Play places it at (0,170,0), sets the text at full alpha, plays the
 * TweenScale from zero to full size and starts Fade. After m_holdTime, Fade fades the Text to zero
 * alpha over one second with DOTween. Meanwhile TweenPosition moves it up to y 300, and after that
 * second the object deactivates.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class TipShow : MonoBehaviour
{
    public float m_holdTime = 0.8f;

    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// 显示提示信息文字
    /// </summary>
    public void Play(string str)
    {
        this.gameObject.transform.localPosition = new Vector3(0, 170, 0);
        this.gameObject.GetComponent<Text>().text = str;

        // Alpha is restored because a previous Fade leaves the text fully transparent.
        Color c = this.gameObject.GetComponent<Text>().color;
        c.a = 1;
        gameObject.GetComponent<Text>().color = c;

        gameObject.GetComponent<TweenScale>().from = new Vector3(0, 0, 0);
        gameObject.GetComponent<TweenScale>().to = new Vector3(1, 1, 1);
        gameObject.GetComponent<TweenScale>().ResetToBeginning();
        gameObject.GetComponent<TweenScale>().PlayForward();
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        yield return new WaitForSeconds(m_holdTime);
        gameObject.GetComponent<Text>().DOFade(0, 1);
        gameObject.GetComponent<TweenPosition>().from = new Vector3(0, 170, 0);
        gameObject.GetComponent<TweenPosition>().to = new Vector3(0, 300, 0);
        gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        gameObject.GetComponent<TweenPosition>().PlayForward();
        // Matches the one-second DOFade, so the object switches off once the text is invisible.
        yield return new WaitForSeconds(1);
        this.gameObject.SetActive(false);
    }


}
