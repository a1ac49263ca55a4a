// Stand-in for the FPS kit's gun handler and controller: it switches guns, toggles zoom and fires
// the gun in hand, telling the gun's object Gun<N>_MuzzleEffect as the gun's fire animation does.
using UnityEngine;

public class Gun : MonoBehaviour {
	public bool Zooming;
}

public class GunHanddle : MonoBehaviour {
	public Gun[] Guns;
	public Gun CurrentGun;

	// index is 0-based; only the gun in hand is active.
	public void SwitchGun(int index) {
		for (int i = 0; i < Guns.Length; i++) {
			Guns[i].gameObject.SetActive(i == index);
		}
		CurrentGun = Guns[index];
		Host.Print("gun: " + CurrentGun.gameObject.name + " in hand");
	}

	public void Zoom() {
		CurrentGun.Zooming = !CurrentGun.Zooming;
		Host.Print("gun: zoom " + (CurrentGun.Zooming ? "on" : "off"));
	}

	public void Shoot() {
		int number = System.Array.IndexOf(Guns, CurrentGun) + 1;
		Host.Print("gun: " + CurrentGun.gameObject.name + " fires");
		CurrentGun.SendMessage("Gun" + number + "_MuzzleEffect", SendMessageOptions.DontRequireReceiver);
	}
}

// The kit's player controller: no script calls a member of it.
public class FPSController : MonoBehaviour { }
