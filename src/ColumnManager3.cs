/*
 * Creates the five Column3 board columns as children named "0" to "4" at the local origin and
 * numbers them, and each column offsets its own cells by that number.
 */
using System.Timers;
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using Facebook.Unity;


public class ColumnManager3 : MonoBehaviour
{
	internal Column3[] colArray = new Column3[5];
	public static ColumnManager3 Instance;
	private void Awake()
	{
		Instance = this;

	}
	// Use this for initialization
	private void Start()
	{
		for (int i = 0; i < colArray.Length; i++) {
			
			GameObject child = new GameObject ();

			colArray [i] = child.AddComponent<Column3> ();
			//2.设置child父对象
			child.transform.SetParent (transform, false);
			//设置名字
			child.name = i.ToString ();
			//设置child的位置
			child.transform.localPosition = Vector3.zero;
			// AddComponent has already run Awake, but Start runs later and sees this number.
			colArray [i].ColumnNumber = i;
		}
	}


}
