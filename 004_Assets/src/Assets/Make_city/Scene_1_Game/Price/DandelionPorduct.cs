/*
 * Spawns one floating dandelion and runs it until it is tapped or its lifetime ends. Awake adds it
 * to a product count kept on a shared Dandelion component. It then picks a random colour and
 * lifetime, starts the self-destruct coroutine and starts an endless drifting tween loop. A tap
 * sends a single point request to the server. On success, the reply swaps the plain "body" for the
 * exploding "body2", updates user and Dandelion state, and lowers the count. The "body2" active
 * flag marks an already-collected dandelion: OnEnable and Suicide both check it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using VELROVIK;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using SyleRen.Network;
using SyleRen.Network.Packet;
using SyleRen.Network.Packet.Headers;


public class DandelionPorduct : MonoBehaviour 
{

	/// <summary>
	/// Shared Dandelion whose m_ProductCount goes up once in Awake and down once, either on a
	/// successful collect or on expiry.
	/// </summary>
	private Dandelion m_Root;

	/// <summary>
	/// Seconds before Suicide destroys this object, a whole number from 5 to 29.
	/// </summary>
	private float m_LifeTime;

	/// <summary>
	/// Set on the first tap so a dandelion sends at most one point request; it is not reset when
	/// the server returns an error.
	/// </summary>
	public bool m_Touch;

	/// <summary>
	/// Starts true so the first OnEnable, which follows Awake, does not start a second Suicide
	/// coroutine.
	/// </summary>
	private bool m_RunningC = true;

	void OnEnable()
	{
		// A collected dandelion is destroyed on re-enable; otherwise Suicide is restarted, since
		// Unity stops coroutines when the object is disabled.
		if(ObjectFinder.Seek(this.gameObject, "body2").activeSelf == true)
			Destroy(this.gameObject);
		else if(m_RunningC == false)
			StartCoroutine(Suicide());
	}
	
	void OnDisable()
	{
		m_RunningC = false;
	}
	
	void Awake()
	{
		ObjectFinder.Seek(this.gameObject, "body2").SetActive(false);

		m_Root = ObjectFinder.Seek(GameObject.Find("Dandelion"), "Exchange").GetComponent<Dandelion>();
		m_Root.m_ProductCount++;

		System.Random rand = new System.Random(System.DateTime.Now.Millisecond);

		// Random.Next excludes its upper bound, so this gives 0 to 2 (colour) and 5 to 29
		// (seconds).
		int ballType = rand.Next(0, 3);
		m_LifeTime = rand.Next(5, 30);

		string sprName = string.Empty;
		string fxName = string.Empty;

		switch(ballType)
		{
		case 0:
			// The {0} slot later takes "ball" or "tail", so case 0 yields "dandelion_ball_b" and
			// "dandelion_tail_b".
			sprName = "dandelion_{0}_b";
			fxName = "b";
			break;
		case 1:
			sprName = "dandelion_{0}_r";
			fxName = "r";
			break;
		case 2:
			sprName = "dandelion_{0}_y";
			fxName = "y";
			break;
		}

		GameObject copyDandelion = ObjectFinder.Seek(this.gameObject, "body");
		copyDandelion.GetComponent<UISprite>().spriteName = string.Format(sprName, "ball");
		ObjectFinder.Seek(copyDandelion, "tail").GetComponent<UISprite>().spriteName = string.Format(sprName, "tail");

		copyDandelion = ObjectFinder.Seek(this.gameObject, "body2");
		ObjectFinder.Seek(copyDandelion, "tail").GetComponent<UISprite>().spriteName = string.Format(sprName, "tail");

		for(int i = 0; i < copyDandelion.transform.childCount; i++)
		{
			if(copyDandelion.transform.GetChild(i).name.Equals("tail") == true)
				continue;

			// Non-tail children at index 0 to 5 get the first effect sprite; later ones get the
			// "2" variant, for example "dandelion_ball_e_r2".
			if(i < 6)
				copyDandelion.transform.GetChild(i).GetComponent<UISprite>().spriteName = string.Format("dandelion_ball_e_{0}", fxName);
			else
				copyDandelion.transform.GetChild(i).GetComponent<UISprite>().spriteName = string.Format("dandelion_ball_e_{0}2", fxName);
		}

		StartCoroutine(Suicide());
		SetTween();
	}
	
	/// <summary>
	/// Moves the object diagonally by 50 to 299 units over 3 or 4 seconds, tilting -30 when moving
	/// right and 20 when moving left.
	/// </summary>
	void SetTween()
	{
		System.Random rand = new System.Random(System.DateTime.Now.Millisecond);

		int tweenType = rand.Next(0, 4);
		int valueRange = rand.Next(50, 300);
		int tweenDuration = rand.Next(3, 5);

		switch(tweenType)
		{
		case 0:
			iTween.MoveTo(this.gameObject, iTween.Hash("x", this.transform.position.x + valueRange, "y", this.transform.position.y + valueRange, "easeType", iTween.EaseType.easeInOutBack, "time", tweenDuration, "oncomplete", "OnComplete_Tween"));
			iTween.RotateTo(this.gameObject, iTween.Hash("z", -30, "easeType", iTween.EaseType.easeInOutBack, "time", tweenDuration, "oncomplete", "OnComplete_Tween"));
			break;
		case 1:
			iTween.MoveTo(this.gameObject, iTween.Hash("x", this.transform.position.x + valueRange, "y", this.transform.position.y - valueRange, "easeType", iTween.EaseType.easeInOutBack, "time", tweenDuration, "oncomplete", "OnComplete_Tween"));
			iTween.RotateTo(this.gameObject, iTween.Hash("z", -30, "easeType", iTween.EaseType.easeInOutBack, "time", tweenDuration, "oncomplete", "OnComplete_Tween"));
			break;
		case 2:
			iTween.MoveTo(this.gameObject, iTween.Hash("x", this.transform.position.x - valueRange, "y", this.transform.position.y - valueRange, "easeType", iTween.EaseType.easeInOutBack, "time", tweenDuration, "oncomplete", "OnComplete_Tween"));
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 20, "easeType", iTween.EaseType.easeInOutBack, "time", tweenDuration, "oncomplete", "OnComplete_Tween"));
			break;
		case 3:
			iTween.MoveTo(this.gameObject, iTween.Hash("x", this.transform.position.x - valueRange, "y", this.transform.position.y + valueRange, "easeType", iTween.EaseType.easeInOutBack, "time", tweenDuration, "oncomplete", "OnComplete_Tween"));
			iTween.RotateTo(this.gameObject, iTween.Hash("z", 20, "easeType", iTween.EaseType.easeInOutBack, "time", tweenDuration, "oncomplete", "OnComplete_Tween"));
			break;
		}
	}
	
	/// <summary>
	/// Levels the rotation and starts the next random drift, so the motion repeats until the object
	/// is destroyed.
	/// </summary>
	void OnComplete_Tween()
	{
		iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "easeType", iTween.EaseType.easeInSine, "time", 0.3f));
		SetTween();
	}
	
	IEnumerator Suicide()
	{
		yield return new WaitForSeconds(m_LifeTime);
		// An active "body2" means the successful response already lowered the count, so it is not
		// lowered a second time here.
		if(ObjectFinder.Seek(this.gameObject, "body2").activeSelf == false)
			m_Root.m_ProductCount--;
		Destroy(this.gameObject);
	}
	
	public void OnClick_Dandelion()
	{
		Debug.Log("Touched dandelion");

		if(m_Touch == false)
		{
			m_Touch  = true;

			DandelionGetPointRequest data = new DandelionGetPointRequest();
			data.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			data.Point = 1;
			Undisposables.m_NetworkManager.Send<DandelionGetPointRequest, DandelionGetPointResponse>( data, new PacketParserObjectEx<BinaryPacket<DandelionGetPointResponse>, PacketBinaryHeader, DandelionGetPointResponse>.PacketHandler( response_DandelionGetPointResponse ) );
		}
	}

	private void response_DandelionGetPointResponse(BinaryPacket<DandelionGetPointResponse> packet)
	{
		// A result of 0 means success; any other code is only logged or shown to the user.
		if(packet.Data.ResultNumber == 0)
		{
			Debug.Log("DandelionGetPointResponse Success");

			ObjectFinder.Seek(this.gameObject, "body").SetActive(false);
			ObjectFinder.Seek(this.gameObject, "body2").SetActive(true);
			ObjectFinder.Seek(this.gameObject, "body2").GetComponent<Animator>().SetTrigger("explosion");

			// The reply's serial replaces the stored one so the next request carries the updated
			// value.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			UserInfoManager.m_DandelionCount = packet.Data.Point;

			Dandelion dandelion = ObjectFinder.Seek(GameObject.Find("Objects"), "Dandelion", "Exchange").GetComponent<Dandelion>();
			dandelion.m_InitTime = packet.Data.NextInitTime;
			dandelion.m_RemainPoint = packet.Data.RemainPoint;

			if(packet.Data.RemainPoint == 0)
			{
				GameObject dandelions = ObjectFinder.Seek(GameObject.Find("Dandelion"), "Dandelions");
				if(dandelions.transform.childCount != 0)
				{
					// Destroy is deferred to the end of the frame, so childCount stays fixed while
					// this loop runs.
					for(int i = 0; i < dandelions.transform.childCount; i++)
					{
						Destroy(dandelions.transform.GetChild(i).gameObject);
					}

					Resources.UnloadUnusedAssets();
				}
			}


			Debug.Log("Dandelion get = " + packet.Data.Point + " / " + dandelion.m_InitTime + " / " + dandelion.m_RemainPoint);


			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("5_FXS_item_heal");

			m_Root.m_ProductCount--;
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());

			if(packet.Data.ResultNumber == 7101)
				MessageBoxManager.ShowSimpleCheckBox(TextConvertor.Load(6010));

		}
	}
}
