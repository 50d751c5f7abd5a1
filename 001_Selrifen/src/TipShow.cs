/*
 * Pulses this object's image in an endless DOTween loop: scale to 1.8 over 0.3 seconds, back to 1
 * over 0.5 seconds, then pause for 1.5 seconds.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class TipShow : MonoBehaviour {

	Image m_Image;
	Sequence sequence;
	Tween t;

	void Start()
    {
		m_Image = GetComponent<Image>();
		m_Image.SetNativeSize();
		sequence = DOTween.Sequence();
		ShowTip();
	}

	void OnEnable()
    {
		ShowTip ();
	}

	void ShowTip()
    {
		sequence.Append(t).AppendInterval (0.5f);
		t = transform.DOScale (Vector2.one *1.8f, 0.3f);
		sequence.Append(t);
		t = transform.DOScale (Vector2.one, 0.5f);
		sequence.Append(t).AppendInterval (1.5f);
		sequence.SetLoops(-1);
		sequence.Play();
		sequence.Restart(true);
		sequence.Play();
	}

}
