/*
 * Tween completion callback for modes 1 and 2 that removes the faded copy and raises
 * GlobalParameter's itweencallback flag.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening.Plugins.Options;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using Facebook.Unity;


//itween回调用的

public class Model1And2Chess : MonoBehaviour {

	private void Complete(GameObject fadedCopy)
	{
		Destroy(fadedCopy);



		GlobalParameter.Instance.itweencallback = true;
	




	}

}
