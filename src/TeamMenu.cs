/*
 * Runs team selection: enabling the menu lays out and enters every joined slot, Update hands the
 * menu to its view each frame, and Confirm proceeds only when the sides fit the player count.
 * Cancel puts back the team each slot had on entering. The three public counters are rebuilt from
 * slots before each use.
 */
using UnityEngine;
using TMPro;
using Rewired;

public class TeamMenu : MenuOneShot
{
	public TeamMenuView view;
	public TeamMenuSlot[] slots;

	public int totalJoined;
	public int leftCount;
	public int rightCount;

	/// <summary>
	/// Recomputes the counts on every read, and the view reads it every frame.
	/// </summary>
	public bool Ready { get { return CheckReady(); } }

	protected override void OnEnable()
	{
		base.OnEnable();

		SetupSlots();
	}

	public override void Cancel()
	{
		base.Cancel();

		for (int i = 0; i < slots.Length; i++)
			slots[i].OnMenuCancel();
	}

	public override void Confirm()
	{
		if (!Ready)
			return;

		base.Confirm();
	}

	void Update()
	{
		view.UpdateView(this);
	}

	public void StartMenu()
	{
		// Two or fewer players skip the next menu: teams are assigned here and the match loads at
		// once.
		if (GetPlayerCount() > 2)
		{
			OpenNewMenu("Classic Match");
		}
		else
		{
			AutoAssignTwoToasters();
			SceneST.LoadScene("Classic Match");
		}
	}

	/// <summary>
	/// Gives each joined slot a side in priority order: IDs 4 and 5 when no joined ID is below 4,
	/// then red or blue colour, then the skin's team, then any free side. The flags only record
	/// that a side was given, so once both are set every further player goes right. Example: IDs 0
	/// and 1, both blue: slot 0 goes right by colour, and slot 1, also blue, ends up left unless
	/// its skin's team is left.
	/// </summary>
	public void AutoAssignTwoToasters()
	{
		bool leftRedAssigned = false;
		bool rightBlueAssigned = false;
		// Stays true only when every joined ID is 4 or more, including when nobody has joined.
		bool onlySkins = true;

		foreach (var slot in slots)
		{
			if (slot.playerConfig.joined && slot.playerConfig.playerID < 4)
				onlySkins = false;
		}

		for(int i = 0; i < slots.Length; i++)
		{
			if (slots[i].playerConfig.joined)
			{
				if (onlySkins && slots[i].playerConfig.playerID == 4 && !leftRedAssigned)
				{
					slots[i].playerConfig.team = PlayerTeam.LeftTeam;
					leftRedAssigned = true;
				}
				else if (onlySkins && slots[i].playerConfig.playerID == 5 && !rightBlueAssigned)
				{
					slots[i].playerConfig.team = PlayerTeam.RightTeam;
					rightBlueAssigned = true;
				}
				else if (slots[i].playerConfig.color == ToasterColor.Red && !leftRedAssigned)
				{
					slots[i].playerConfig.team = PlayerTeam.LeftTeam;
					leftRedAssigned = true;
				}
				else if (slots[i].playerConfig.color == ToasterColor.Blue && !rightBlueAssigned)
				{
					slots[i].playerConfig.team = PlayerTeam.RightTeam;
					rightBlueAssigned = true;
				}
				else if (slots[i].playerConfig.toasterSkin.team == PlayerTeam.LeftTeam && !leftRedAssigned)
				{
					slots[i].playerConfig.team = PlayerTeam.LeftTeam;
					leftRedAssigned = true;
				}
				else if (slots[i].playerConfig.toasterSkin.team == PlayerTeam.RightTeam && !rightBlueAssigned)
				{
					slots[i].playerConfig.team = PlayerTeam.RightTeam;
					rightBlueAssigned = true;
				}
				else if (!leftRedAssigned)
				{
					slots[i].playerConfig.team = PlayerTeam.LeftTeam;
					leftRedAssigned = true;
				}
				else
				{
					slots[i].playerConfig.team = PlayerTeam.RightTeam;
					rightBlueAssigned = true;
				}
			}
		}
	}

	public int GetPlayerCount()
	{
		int count = 0;

		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i].playerConfig.joined)
				count++;
		}

		return count;
	}

	void SetupSlots()
	{
		UpdatePlayerCounts();

		int joinedIndex = 0;

		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i].playerConfig.joined)
			{
				// Spreads joined slots evenly: with up 100, down -200 and four players the step is
				// -100, giving 100, 0, -100, -200. Max keeps one player from dividing by zero and
				// places it at slotUpYPos.
				float yPos = view.slotUpYPos + joinedIndex * (view.slotDownYPos - view.slotUpYPos) / Mathf.Max(totalJoined - 1f, 1f);
				slots[i].SetupPositionPoints(view.slotSpacingX, Mathf.RoundToInt(yPos));
				slots[i].OnEnterMenu();

				joinedIndex++;
			}
		}
	}

	/// <summary>
	/// Uses fixed slot indices rather than joined order; with three players only slots 0 and 1 get
	/// a team.
	/// </summary>
	void SetDefaultTeams()
	{
		UpdatePlayerCounts();

		if(totalJoined == 2 || totalJoined == 3)
		{
			slots[0].playerConfig.team = PlayerTeam.LeftTeam;
			slots[1].playerConfig.team = PlayerTeam.RightTeam;
		}
		else if(totalJoined == 4)
		{
			slots[0].playerConfig.team = PlayerTeam.LeftTeam;
			slots[1].playerConfig.team = PlayerTeam.LeftTeam;
			slots[2].playerConfig.team = PlayerTeam.RightTeam;
			slots[3].playerConfig.team = PlayerTeam.RightTeam;
		}
	}

	void UpdatePlayerCounts()
	{
		leftCount = 0;
		rightCount = 0;
		totalJoined = 0;

		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i].playerConfig.joined)
			{
				totalJoined++;

				// A joined player with no team counts toward totalJoined but toward neither side.
				if (slots[i].playerConfig.team == PlayerTeam.LeftTeam)
					leftCount++;
				else if (slots[i].playerConfig.team == PlayerTeam.RightTeam)
					rightCount++;
			}
		}
	}

	/// <summary>
	/// Every joined player needs a side; then one player is ready, two need one per side, three at
	/// least one per side, four two per side, and zero or more than four never.
	/// </summary>
	public bool CheckReady()
	{
		UpdatePlayerCounts();

		if (leftCount + rightCount != totalJoined)
			return false;

		if (totalJoined == 1)
			return true;

		if (totalJoined == 2 && leftCount == 1)
			return true;

		if (totalJoined == 3 && leftCount >= 1 && rightCount >= 1)
			return true;

		if (totalJoined == 4 && leftCount == 2)
			return true;

		return false;
	}
}
