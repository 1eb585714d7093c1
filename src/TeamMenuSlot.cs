/*
 * One player's card in the team menu, moving between a left point and a right point through
 * TweenBetweenPoints. TeamMenu calls SetupPositionPoints before OnEnterMenu, which is the order
 * required, since posTween is fetched there and ChangeSide uses it. Each frame the navAxis value
 * written from outside can switch sides; each switch writes playerConfig.team and recolours the
 * skin model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(TweenBetweenPoints))]
public class TeamMenuSlot : MonoBehaviour, IHideable
{
	public GamePlayerConfig playerConfig;

	public float navAxis;

	/// <summary>
	/// From the left side 0.3 moves right, while 0.2 is ignored.
	/// </summary>
	const float axisDeadZone = 0.25f;

	TweenBetweenPoints posTween;

	/// <summary>
	/// Current side as last set by ChangeSide, which navigation compares against.
	/// </summary>
	PlayerTeam team;

	/// <summary>
	/// Team on entering the menu, restored by OnMenuCancel.
	/// </summary>
	PlayerTeam teamOnStart;

	private bool hidden;
	public bool Hidden { get { return hidden; } }

	public Transform toasterContainer;

	ToasterColorSet toasterColorSetter;

	GameObject skinModelObject;

	bool checkInput;

	void Start()
	{
		if (playerConfig.joined)
		{
			Show();
		} else
		{
			Hide();
		}
	}

	void Update()
	{
		ProcessNavInput();
	}

	public void OnEnterMenu()
	{
		if (!playerConfig.joined)
			return;

		// A player without a team starts on the left.
		if (playerConfig.team == PlayerTeam.None)
			playerConfig.team = PlayerTeam.LeftTeam;

		UpdateToasterSkin();

		// Navigation stays off until ForceSidePosition finishes.
		checkInput = false;
		ChangeSide(playerConfig.team, true);

		teamOnStart = playerConfig.team;

		StartCoroutine(ForceSidePosition());
	}

	IEnumerator ForceSidePosition()
	{
		// Each yield waits one frame: the snap repeats a frame after entering, and navigation
		// resumes one frame after that.
		yield return 0;
		ChangeSide(playerConfig.team, true);
		yield return 1;
		checkInput = true;
	}

	public void OnMenuCancel()
	{
		playerConfig.team = teamOnStart;
	}

	public void UpdateToasterSkin()
	{
		// Runs backwards over the children, and since Destroy takes effect at the end of the
		// frame, the old models are still present while the new one is created.
		for (int i = toasterContainer.childCount - 1; i >= 0; i--)
			Destroy(toasterContainer.GetChild(i).gameObject);

		skinModelObject = Instantiate(playerConfig.toasterSkin.skinModel.gameObject, toasterContainer);
	}

	void UpdateToasterColor(PlayerTeam _team)
	{
		// Needs skinModelObject from UpdateToasterSkin; a model without ToasterColorSet keeps its
		// colour.
		toasterColorSetter = skinModelObject.GetComponent<ToasterColorSet>();

		if (toasterColorSetter == null)
			return;

		toasterColorSetter.color = _team.ToToasterColor();
		toasterColorSetter.UpdateColor();
	}

	void ProcessNavInput()
	{
		if (!checkInput)
			return;

		if (team == PlayerTeam.LeftTeam && navAxis > axisDeadZone)
		{
			ChangeSide(PlayerTeam.RightTeam);
		} else if (team == PlayerTeam.RightTeam && navAxis < -axisDeadZone)
		{
			ChangeSide(PlayerTeam.LeftTeam);
		}
	}

	public void ChangeSide(PlayerTeam _team)
	{
		ChangeSide(_team, false);
	}

	public void ChangeSide(PlayerTeam _team, bool instant)
	{
		team = _team;

		// Every team other than LeftTeam, None included, maps to point 1 on the right.
		int playerSide = _team == PlayerTeam.LeftTeam ? 0 : 1;

		if (instant)
		{
			posTween.TeleportToPoint(playerSide);
		} else
		{
			posTween.SwitchToPoint(playerSide);
		}

		playerConfig.team = _team;

		UpdateToasterColor(_team);
	}

	public void SetupPositionPoints(int xSpacing, int yPosition)
	{
		posTween = GetComponent<TweenBetweenPoints>();
		// Replaces the points with two: xSpacing 300 and y 100 give (-300, 100) and (300, 100),
		// with z kept from the current local position.
		posTween.points = new List<Vector3>();

		for (int i = 0; i < 2; i++)
		{
			Vector3 point = transform.localPosition;
			point.y = yPosition;
			point.x = i == 0 ? -xSpacing : xSpacing;

			posTween.points.Add(point);
		}
	}

	public void Hide()
	{
		hidden = true;
		gameObject.SetActive(false);
	}

	public void Show()
	{
		hidden = false;
		gameObject.SetActive(true);
	}
}
