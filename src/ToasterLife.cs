/*
 * Tracks a toaster's life, ignoring hits within hitRateLimit seconds of the last accepted one; a
 * hit that leaves life above zero plays hit feedback, otherwise the toaster explodes. Reset events
 * restore full life and show the toaster again, and color changes are forwarded to the explosion
 * effect. The static CheckDeathOutcome counts living toasters, per team in team matches, to decide
 * win, draw or continue.
 */
using UnityEngine;

public class ToasterLife : MonoBehaviour, IDamageable
{
	public int currLife{get; private set;}
	[Header("Life")]
	public int fullLife = 1;
	public float hitRateLimit = 0.5f;
	/// <summary>
	/// float.MinValue makes the first hit always pass the rate limit.
	/// </summary>
	float lastHitTime = float.MinValue;
	public bool isDead
	{
		get{
			return currLife <= 0;
		}
	}

	[Header("Reference")]
	public Toaster toaster;
	public ToasterExplodeInParticles toasterExplode;

	bool canBeDamaged
	{
		get{
			return Time.time - lastHitTime > hitRateLimit;
		}
	}

	void OnEnable()
	{
        Reseter.ResetStates += Resurect;
		toaster.OnChangeColor += ChangeSkin;
		ChangeSkin(toaster.currColor);
	}

	void OnDisable()
	{
		Reseter.ResetStates -= Resurect;
		toaster.OnChangeColor -= ChangeSkin;
	}

	void Awake()
	{
		toaster = GetComponent<Toaster>();
		currLife = fullLife;
	}
	
	public void ChangeSkin(ToasterColor color)
	{
		toasterExplode.ChangeSkin(color);
	}

	public void Resurect()
	{
		currLife = fullLife;
		toasterExplode.hit.SetActive(false);
		toaster.Show();
	}
	
	/// <summary>
	/// Returns true when the hit leaves life at or below zero; rate-limited hits return false
	/// without changing life.
	/// </summary>
	public bool TakeDamage()
	{
		if(!canBeDamaged)
		{
			return false;
		}
		lastHitTime = Time.time;
		currLife--;
		if(currLife > 0)
		{
			toasterExplode.Hit();
			return false;
		}
		else
		{
			toasterExplode.ExplodeToaster();
			return true;
		}
	}

	public static ToasterDeathOutcome CheckDeathOutcome()
	{
		if(Map.Current.teamMatch)
		{
			int countLeftTeamAlive = 0;
			int countRightTeamAlive = 0;

			foreach(Toaster toaster in Toaster.Currents)
			{
				if(!toaster.toasterLife.isDead)
				{
					if(toaster.playerConfig.team == PlayerTeam.LeftTeam)
						countLeftTeamAlive++;
					else
						countRightTeamAlive++;
				}
			}

			// One team being the only one with survivors is a win: 2 left and 0 right gives Win, 0
			// and 0 gives Draw.
			if(countRightTeamAlive == 0 && countLeftTeamAlive > 0)
			{
				return ToasterDeathOutcome.Win;
			}
			if(countLeftTeamAlive == 0 && countRightTeamAlive > 0)
			{
				return ToasterDeathOutcome.Win;
			}
			if(countRightTeamAlive == 0 && countLeftTeamAlive == 0)
			{
				return ToasterDeathOutcome.Draw;
			}
				
			return ToasterDeathOutcome.Continue;
		}
		else{
			int alives = 0;
			foreach(Toaster toaster in Toaster.Currents)
			{
				if(!toaster.toasterLife.isDead)
				{
					alives++;
				}
			}
			
			// No survivors is a draw and exactly one survivor wins; more keep the match going.
			if(alives == 0)
				return ToasterDeathOutcome.Draw;
			if(alives == 1)
				return ToasterDeathOutcome.Win;

			return ToasterDeathOutcome.Continue;
		}
	}
}
