/*
 * Drives a UI element's press feedback: pointer down and up switch the Animator between "Pressed"
 * and "Normal" states, and a click plays the effect sound selected by _eButtons.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AnimationAndSoundEffectTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
	private Animator _animator;
	public eButtons _eButtons;
	
	void Awake()
	{
		// Null when no Animator is attached, so only the sound plays.
		_animator = GetComponent<Animator>();
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if (_animator)
		{
			_animator.Play("Pressed");
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(_animator)
		{
			_animator.Play("Normal");
		}
	}
	public void Click()
	{
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		MainAudioSources.Instance.PlayEffectSound(_eButtons);
	}
}
