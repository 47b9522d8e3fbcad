// Stand-in for the in-app store behind the GameObject tagged "Shop": no store is reached here and
// nothing is ever bought, so nothing unlocks (a purchase answers unpaid).
using UnityEngine;

public class Shop : MonoBehaviour
{
	public virtual void ShowShop()
	{
		Debug.Log("Shop: opened (store stand-in); nothing was bought");
	}
}
