/*
 * Shows a queue of text messages one at a time in a single persistent overlay, and blocks input
 * while the overlay is up. Show, reached through ListenersHolder as "showMessage", takes a
 * MessageObject, removes its first message and animates the overlay in. VerifyNextMessage moves on
 * only while the state is IDLE, and cross-fades to the next message. When the list is empty, Hide
 * scales the overlay away. When that tween ends, input is unblocked and the optional notification
 * is sent with onComplete_ as its payload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class MessageNotification : MonoBehaviour
{
	public class MessageObject
	{
		public string notification_;
		/// <summary>
		/// Never invoked here; it is only handed to ListenersHolder.Notify as the payload once
		/// hiding finishes.
		/// </summary>
		public object onComplete_;
		/// <summary>
		/// Consumed in place: each shown message is removed from the front, so the caller's list
		/// ends up empty.
		/// </summary>
		public List<string> messages_;
		public MessageObject( List<string> _messages, string _notification = null, object _onComplete = null)
		{
			messages_ = _messages;
			notification_ = _notification;
			onComplete_ = _onComplete;
		}
	}
	private enum MessageNotificationState
	{
		HIDDEN, SHOWING, IDLE, TRANSITION, HIDING
	}
	private static MessageNotification instance = null;
	public Text text_;
	public GameObject holder_;
	public CanvasGroup canvasGroup_;
	public GameObject buttonBlocker_;
	public GameObject colliderBlocker_;
	/// <summary>
	/// Name-to-handler table that Awake registers with ListenersHolder, so other code can block,
	/// unblock or show messages by string key.
	/// </summary>
	private Dictionary<string, Func<object, object>> classListeners_;
	private MessageObject current_;
	private MessageNotificationState state_;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static MessageNotification Instance{
		get{
			return instance;
		}
	}
	public object BlockScreen(object _param = null){
		buttonBlocker_.SetActive(true);
		colliderBlocker_.SetActive(true);
		canvasGroup_.blocksRaycasts = true;
		return null;
	}
	public object UnblockScreen(object _param = null){
		buttonBlocker_.SetActive(false);
		colliderBlocker_.SetActive(false);
		canvasGroup_.blocksRaycasts = false;
		return null;
	}
	public object Show(object _param = null)
	{
		BlockScreen();
		// A null param throws at the Count check below, and a non-MessageObject throws here. An
		// empty list skips straight to Hide, which still sends the notification and unblocks.
		current_ = (MessageObject)_param;
		if(current_.messages_.Count > 0){
			string message = current_.messages_[0];
			// The text came from index 0, so Remove deletes that first entry and the next message
			// moves to the front.
			current_.messages_.Remove(message);
			text_.text = message;

			StartCoroutine(ShowMessage());
		}else{
			Hide ();
		}
		return null;
	}
	IEnumerator ShowMessage(){
		// Waits one frame before starting the show tweens.
		yield return 0;
		state_ = MessageNotificationState.SHOWING;
		holder_.transform.DOScaleY(4f, 0.4f);
		// IDLE is set only when the 0.6 s text fade ends, so VerifyNextMessage ignores taps during
		// the opening animation.
		text_.DOFade(1f, 0.6f).OnComplete(delegate {
			state_ = MessageNotificationState.IDLE; 
		});
	}
	public void VerifyNextMessage(){
		// Calls made while SHOWING, TRANSITION, HIDING or HIDDEN do nothing, so quick repeated
		// taps cannot skip messages or start overlapping fades.
		if(state_==MessageNotificationState.IDLE)
		{
			if(current_.messages_.Count > 0){
				state_ = MessageNotificationState.TRANSITION;
				// A message change is a 0.3 s fade-out, a text swap, then a 0.3 s fade-in, and
				// state returns to IDLE only after both, about 0.6 s in all.
				text_.DOFade(0f, 0.3f).OnComplete(delegate {
					string message = current_.messages_[0];
					current_.messages_.Remove(message);
					text_.text = message;
					
					text_.DOFade(1f, 0.3f).OnComplete(delegate {
					state_ = MessageNotificationState.IDLE; 
					});
				});
			}else{
				Hide ();
			}
		}
	}
	void Hide ()
	{
		state_ = MessageNotificationState.HIDING;
		text_.DOFade(0f, 0.3f);
		// The notification and the unblock wait for the 0.4 s scale-down to finish, not for the
		// shorter text fade.
		holder_.transform.DOScaleY(0f, 0.4f).OnComplete(delegate {
			state_ = MessageNotificationState.HIDDEN; 
			// The queue object is dropped and input unblocked before the notification, so a listener
			// that shows another message keeps its queue and its blocked screen.
			MessageObject hidden = current_;
			current_ = null;
			UnblockScreen();
			if(hidden.notification_!=null){
				ListenersHolder.Notify(hidden.notification_, hidden.onComplete_);
			}
		});
	}
	void Awake ()
	{		
		// A second copy destroys its own GameObject and returns before registering, so only the
		// first instance answers the listener keys.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}else{
			instance = this;
		}
		state_ = MessageNotificationState.HIDDEN;
		classListeners_ = new Dictionary<string, Func<object, object>>()
		{
			{ "blockScreen", BlockScreen},
			{ "UnblockScreen", UnblockScreen},
			{ "showMessage", Show}
		};
		ListenersHolder.Register(classListeners_);
		// Kept across scene loads, so the registered handlers stay valid after a scene change.
		DontDestroyOnLoad(this.gameObject);
	}
}
