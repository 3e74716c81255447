/*
 * Drives the home screen UI. ShowCanvasAnimation starts a timed coroutine that reveals the
 * player-count controls. On the first run it also shows the piggy names through InfoCanvasMgr and
 * steps the player count from 1 to 3 through PiggyEnvironmentMgr. It then starts a blinking hint
 * text and reveals the menu buttons one at a time. The plus and minus buttons keep nNumOfPlayer
 * between 3 and nMaxNumOfPlayer and pass it to PiggyEnvironmentMgr. A menu button stops the
 * blinking and hands control to GameMgr with the matching game mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// class HomeCanvas : 게임 UI 설정 스크립트
public class HomeCanvasManager : MonoBehaviour
{
	public GameManager			GameMgr;
	public SoundManager			SoundMgr;
	public InformationCanvasManager	InfoCanvasMgr;
	public PiggyEnvironmentManager	PiggyEnvironmentMgr;
	public GameObject[]			arrPlayerNumberObj;
	public GameObject[]			arrMenuBtnObj;
	public Text				ChangePiggyText;
	public Text				PlayerNumText;
	private int				nNumOfPlayer;
	private bool				bFinishAni;
	/// <summary>
	/// Upper limit for the add button; the subtract button's lower limit of 3 is written directly
	/// in OnClickSubtractPlayerButton.
	/// </summary>
	private int				nMaxNumOfPlayer = 10;

	// 시작
	private void Start()
	{
		// The label shows 3 before any press; nNumOfPlayer itself reaches 3 through the first-run
		// loop in ShowUIAnimation.
		PlayerNumText.text		= "3";

		HideUI();
	}

	// UI 숨김
	public void		HideUI()
	{
		// Everything starts hidden so ShowUIAnimation can reveal it in stages.
		for(int nIdx = 0; nIdx < arrPlayerNumberObj.Length; nIdx++)
		{
			arrPlayerNumberObj[nIdx].SetActive(false);
		}
		for(int nIdx = 0; nIdx < arrMenuBtnObj.Length; nIdx++)
		{
			arrMenuBtnObj[nIdx].SetActive(false);
		}
		ChangePiggyText.gameObject.SetActive(false);
	}

	// UI 애니메이션 보여줌
	public void		ShowCanvasAnimation(bool bFirstFlag = false)
	{
		StartCoroutine(ShowUIAnimation(bFirstFlag));
	}

	// 플레이어 수 감소 버튼 누를 때 호출하는 함수
	public void OnClickSubtractPlayerButton()
	{
		SoundMgr.PlayTouchSound();

		// Decrement, then clamp: at 3 a press gives 2, which is raised back to 3, so the label and
		// piggy manager get the same count again.
		nNumOfPlayer--;
		if(nNumOfPlayer < 3)
		{
			nNumOfPlayer = 3;
		}
		PlayerNumText.text = nNumOfPlayer.ToString();
		PiggyEnvironmentMgr.SetPlayerNumber(nNumOfPlayer);
	}

	// 플레이어 수 증가 버튼 누를 때 호출하는 함수
	public void OnClickAddPlayerButton()
	{
		SoundMgr.PlayTouchSound();

		nNumOfPlayer++;
		// At 10 a press gives 11, which is clamped back to 10.
		if(nNumOfPlayer > nMaxNumOfPlayer)
		{
			nNumOfPlayer = nMaxNumOfPlayer;
		}
		PlayerNumText.text = nNumOfPlayer.ToString();
		PiggyEnvironmentMgr.SetPlayerNumber(nNumOfPlayer);
	}

	// 메뉴 버튼 누를 때 호출하는 함수
	public void OnClickMenuButton(int nBtnIdx)
	{
		SoundMgr.PlayTouchSound();
		// Stopped by its string name because it was started by name; hiding the text afterwards
		// covers the case where the blink left it visible.
		StopCoroutine("ChangePiggyTextAnimation");
		ChangePiggyText.gameObject.SetActive(false);
		// Indices 0 to 4 map to the five game modes in order; any other index only plays the sound
		// and hides the hint.
		switch(nBtnIdx)
		{
			case 0 :
				GameMgr.ShowCanvas(CanvasMode.CardGame);
				break;

			case 1 :
				GameMgr.ShowCanvas(CanvasMode.RunningGame);
				break;

			case 2 :
				GameMgr.ShowCanvas(CanvasMode.PushWallGame);
				break;

			case 3 :
				GameMgr.ShowCanvas(CanvasMode.GiftGame);
				break;

			case 4 :
				GameMgr.ShowCanvas(CanvasMode.ChickenGame);
				break;
		}
	}

	// UI 보여주는 애니메이션 코루틴
	private	IEnumerator	ShowUIAnimation(bool bFirstFlag)
	{
		// 0.5초 대기
		yield return YieldInstructionCache.WaitForSeconds(0.5f);

		SoundMgr.PlayUIShowingSound();
		// Element 0 appears first and elements 1 to 3 together, so the array needs at least four
		// entries.
		arrPlayerNumberObj[0].SetActive(true);

		// 0.5초 대기
		yield return YieldInstructionCache.WaitForSeconds(0.5f);

		SoundMgr.PlayUIShowingSound();
		arrPlayerNumberObj[1].SetActive(true);
		arrPlayerNumberObj[2].SetActive(true);
		arrPlayerNumberObj[3].SetActive(true);

		// 0.3초 대기
		yield return YieldInstructionCache.WaitForSeconds(0.3f);

		// On the first run only, the names appear and the count steps 1, 2, 3 at 0.3 s intervals,
		// so each SetPlayerNumber call adds a single piggy.
		if(bFirstFlag)
		{
			// 0.7초 대기
			yield return YieldInstructionCache.WaitForSeconds(0.7f);
			InfoCanvasMgr.ShowPiggyName();

			for(int nIdx = 1; nIdx <= 3; nIdx++)
			{
				nNumOfPlayer = nIdx;
				PiggyEnvironmentMgr.SetPlayerNumber(nNumOfPlayer);
				yield return YieldInstructionCache.WaitForSeconds(0.3f);
			}
		}

		// Started by name so OnClickMenuButton can stop it by the same name.
		StartCoroutine("ChangePiggyTextAnimation");

		// 0.5초 대기
		yield return YieldInstructionCache.WaitForSeconds(0.5f);
		// Each button gets its own sound and a 0.2 s gap, so five buttons take 1.0 s.
		for(int nIdx = 0; nIdx < arrMenuBtnObj.Length; nIdx++)
		{
			SoundMgr.PlayUIShowingSound();
			arrMenuBtnObj[nIdx].SetActive(true);

			// 0.2초 대기
			yield return YieldInstructionCache.WaitForSeconds(0.2f);
		}

		yield return null;
	}

	// 돼지 이름 바꾼다는 텍스트 애니메이션 코루틴
	private IEnumerator	ChangePiggyTextAnimation()
	{
		yield return YieldInstructionCache.WaitForSeconds(2.0f);
		ChangePiggyText.gameObject.SetActive(true);

		// 1초 대기
		yield return YieldInstructionCache.WaitForSeconds(1.0f);
		bool bShowFlag = false;
		while(true)
		{
			// The first pass hides the text for 0.5 s, then shows it for 1.0 s, and so on;
			// bFinishAni is checked only after each wait.
			ChangePiggyText.gameObject.SetActive(bShowFlag);
			if(bShowFlag)
			{
				yield return YieldInstructionCache.WaitForSeconds(1.0f);
			}
			else
			{
				yield return YieldInstructionCache.WaitForSeconds(0.5f);
			}
			bShowFlag = !bShowFlag;
			if(bFinishAni)
			{
				break;
			}
		}

		yield return null;
	}
}
