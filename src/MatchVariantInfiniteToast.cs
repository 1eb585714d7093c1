/*
 * Variant where releasing a toaster slot pops a toast even when the slot is empty. On start it
 * puts a ghost under every slot of each current toaster, registers itself as their release action,
 * plays a sparkle per toaster and runs the TV intro. On stop it unregisters, destroys everything
 * it made and calls the base. Spawning respects maxToastLimit by hiding an existing toast first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ToastShakerUtils;

public class MatchVariantInfiniteToast : MatchVariant, ISlotReleaseAction, ISlotPressAction
{
	[Header("Toast Infinite")]
	public int maxToastLimit;
	public GameObject toastGhost;
	public GameObject magicSparkle;
	public ParticleSystem appearPuff;
	public ParticleSystem disappearPuff;
	public AudioClipSet breadAppearSound;
	public AudioClipSet chargeSound;
	public AnimatorHideable tv;
	public AudioSource powerUpSource;
	public MinMax toasterEjectRecoil = new MinMax(1f, 2f);
	private List<GameObject> instantiated = new List<GameObject>();
	private static float timeOfLastToastSpawn;

	public override void StartVariant()
	{
		base.StartVariant();
		StopAllCoroutines();
		StartCoroutine(StartAnim());
		
		for (int i = 0; i < Toaster.Currents.Count; i++)
		{
			for (int j = 0; j < Toaster.Currents[i].Slots.Length; j++)
			{
				// Each ghost is parented to its slot, placed at the ejector and given the slot
				// button so it can follow the press progress.
				GameObject ghostObject = Instantiate(toastGhost, Toaster.Currents[i].Slots[j].ejector.transform.position, Toaster.Currents[i].transform.rotation, Toaster.Currents[i].Slots[j].transform);
				ToastGhost ghost = ghostObject.GetComponent<ToastGhost>();
				ghost.slotButton = Toaster.Currents[i].Slots[j];
				instantiated.Add(ghostObject);
			}
			Toaster.Currents[i].slotReleaseActions.Add(this);
			Toaster.Currents[i].UpdateInterfaces();
			
			GameObject magicLaunch = Instantiate(magicSparkle, Toaster.Currents[i].transform.position, Quaternion.identity);
			instantiated.Add(magicLaunch);
			magicLaunch.GetComponent<ParticleLauncher>().Play();
		}
	}

	/// <summary>
	/// Power-up sound at 0.25 s, TV shown at 0.9 s and hidden at 4.4 s.
	/// </summary>
	public IEnumerator StartAnim()
	{
		yield return new WaitForSeconds(0.25f);
		powerUpSource.Play();
		yield return new WaitForSeconds(0.65f);
		tv.Show();
		yield return new WaitForSeconds(3.5f);
		tv.Hide();
	}

	public override void StopVariant()
	{
		StopAllCoroutines();
		tv.HideInstant();
		for (int i = 0; i < Toaster.Currents.Count; i++)
		{
			Toaster.Currents[i].slotReleaseActions.Remove(this);
			Toaster.Currents[i].UpdateInterfaces();
		}
		// Iterating from the end keeps the indices valid while removing.
		for (int j = instantiated.Count - 1; j >= 0; j--)
		{
			Destroy(instantiated[j]);
			instantiated.RemoveAt(j);
		}
		base.StopVariant();
	}

	public void OnSlotRelease(ToasterSlotButton slotButton, float force)
	{
		CheckAndPopToast(slotButton, force);
	}

	/// <summary>
	/// A slot that holds something just ejects it. An empty slot spawns a toast 0.5 units up the
	/// ejector, ejects it, spins and pushes the toaster in recoil, and puffs 1.5 units up.
	/// Upward-only throwing is turned off just for the eject. The camera shake is reached only when
	/// the slot was empty, since the other path returns.
	/// </summary>
	public void CheckAndPopToast(ToasterSlotButton button, float force)
	{
		if (button.ejector.hasObject)
		{
			button.ejector.DetectRigidbodies();
			// A force of 0 to 1 maps to 0.8 to 1.2, so a force of 0.5 ejects at 1.0.
			float ejectStrength = Mathf.Lerp(0.8f, 1.2f, force);
			button.ejector.alwaysThrowUpward = false;
			button.ejector.Eject(ejectStrength);
			button.ejector.alwaysThrowUpward = true;
			return;
		}
		else if (!button.ejector.hasObject && !CheckToastOverload())
		{
			Vector3 pos = button.ejector.transform.TransformPoint(Vector3.up * 0.5f);
			Map.Current.toastPool.SpawnToast(pos, button.toaster.transform.rotation);
			float ejectStrength = Mathf.Lerp(0.8f, 1.2f, force);
			button.ejector.alwaysThrowUpward = false;
			button.ejector.Eject(ejectStrength);
			button.ejector.alwaysThrowUpward = true;
			(button.toaster as Toaster).toasterFlip.AddRotateForceWithCorners(
				80f * Mathf.Abs(button.toaster.GetOrientation().x) * ejectStrength, 
				button.slotSide == Side.Right
			);
			Vector2 direction = Vector2Ext.DegToVector2(button.ejector.transform.rotation.eulerAngles.z - 90f);
			button.toaster.rb2d.AddForce(direction * this.toasterEjectRecoil.Lerp(ejectStrength));
			Vector3 toastAddPuffPos = Vector3.up * 1.5f;
			toastAddPuffPos = button.ejector.transform.TransformPoint(toastAddPuffPos);
			this.AppearPuff(toastAddPuffPos, button.toaster.sfx.GetAudioSource());
		}
		CameraShake.RemoteShake(0.12f);
	}

	public void OnSlotPress(ToasterSlotButton tsb)
	{
		tsb.toaster.sfx.GetAudioSource().PlayOneShotFromSet(chargeSound);
	}
	
	public void AppearPuff(Vector3 pos, AudioSource source)
	{          
		// The static timestamp limits the appear sound to once per 0.1 s across all instances,
		// while the puff always emits.
		if (Time.time - timeOfLastToastSpawn > 0.1)
		{          
			source.PlayOneShotFromSet(breadAppearSound);
			timeOfLastToastSpawn = Time.time;
		}
		
		pos.z -= 0.8f;
		appearPuff.transform.position = pos;
		appearPuff.Emit(3);
	}

	/// <summary>
	/// Always returns false: at the limit it hides the first abandoned toast if there is one, else
	/// the first active toast, making room for the new one.
	/// </summary>
	public bool CheckToastOverload()
	{
		bool overloaded = Toast.Active.Count >= maxToastLimit;
				
		if (overloaded && Toast.AbandonnedToasts.Count > 0)
		{
			DisappearPuff(Toast.AbandonnedToasts[0].transform.position);
			Toast.AbandonnedToasts[0].Hide();
			overloaded = false;
		}

		if (overloaded)
		{
			DisappearPuff(Toast.Active[0].transform.position);
			Toast.Active[0].Hide();
			overloaded = false;
		}       

		return overloaded;
	}
	
	public void DisappearPuff(Vector3 position)
	{
		disappearPuff.transform.position = position;
		disappearPuff.Emit(3);  
	}
}
