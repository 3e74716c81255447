using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// class PiggyEnvironmentManager : 돼지 환경 설정 담당 스크립트
public class PiggyEnvironmentManager : MonoBehaviour
{
	public SoundManager			SoundMgr;
	public InformationCanvasManager	InfoCanvasMgr;
	public ParticleSystem[]			arrShowParticleSys;
	public ParticleSystem[]			arrHideParticleSys;
	private PiggyManager[]			arrPiggyMgr;
	private int[]				arrPiggyIdx;
	private	int					nNumOfPlayer;
	/// <summary>
	/// Must equal the number of names in InformationCanvasManager.
	/// </summary>
	private	int					nNumOfAllPiggy		= 20;

	// 깨어났을 때
	private void Awake()
	{
		// 배열 설정
		arrPiggyMgr		= GetComponentsInChildren<PiggyManager>();
		// Types start distinct, pig i showing type i.
		arrPiggyIdx		= new int[arrPiggyMgr.Length];
		for(int nIdx = 0; nIdx < arrPiggyMgr.Length; nIdx++)
		{
			arrPiggyIdx[nIdx] = nIdx;
		}
	}

	// 시작
	void Start ()
	{
		for(int nIdx = 0; nIdx < arrPiggyMgr.Length; nIdx++)
		{
			// 돼지 종류 설정 및 돼지 숨김
			arrPiggyMgr[nIdx].SetPiggy(arrPiggyIdx[nIdx]);
			arrPiggyMgr[nIdx].gameObject.SetActive(false);
			// nNumOfPlayer is still 0 at Start unless SetPlayerNumber ran first, so normally every
			// pig starts hidden.
			if(nIdx < nNumOfPlayer)
			{
				StartCoroutine(ShowPiggy(nIdx));
			}
		}
	}

	// 돼지 수 세팅하는 함수
	public void		SetPlayerNumber(int nPlayerNum)
	{
		// Moves the shown count by one per call: only the pig at the old count is shown, or the
		// last one hidden, whatever the gap.
		if(nNumOfPlayer == nPlayerNum)
		{
			return;
		}

		if(nNumOfPlayer < nPlayerNum)
		{
			StartCoroutine(ShowPiggy(nNumOfPlayer));
		}
		else
		{
			if(!arrHideParticleSys[nNumOfPlayer - 1].gameObject.activeSelf)
			{
				arrHideParticleSys[nNumOfPlayer - 1].gameObject.SetActive(true);
			}
			arrHideParticleSys[nNumOfPlayer - 1].Play();
			arrPiggyMgr[nNumOfPlayer - 1].ShowAnimation(AnimationMode.None);
			arrPiggyMgr[nNumOfPlayer - 1].gameObject.SetActive(false);
			Vector3 vctPos = arrPiggyMgr[nNumOfPlayer - 1].gameObject.transform.position;
			// Resets height to 1.0 so a later show starts from the same place.
			vctPos.y = 1.0f;
			arrPiggyMgr[nNumOfPlayer - 1].gameObject.transform.position = vctPos;
		}

		nNumOfPlayer = nPlayerNum;

		// 인포메이션 캔버스에 정보 요청
		InfoCanvasMgr.ChangePlayerNumber(nNumOfPlayer);
	}

	// 돼지 수를 반환하는 함수
	public int	GetPlayerNumber()
	{
		return nNumOfPlayer;
	}

	// 돼지들을 대기 상태로 설정하는 함수
	public void		SetPiggyIdleAnimation()
	{
		for(int nIdx = 0; nIdx < nNumOfPlayer; nIdx++)
		{
			arrPiggyMgr[nIdx].ShowAnimation(AnimationMode.Idle);
		}
	}

	// 돼지들을 뛰는 상태로 설정하는 함수
	public void		SetPiggyRunAnimation()
	{
		for(int nIdx = 0; nIdx < nNumOfPlayer; nIdx++)
		{
			arrPiggyMgr[nIdx].ShowAnimation(AnimationMode.Run);
		}
	}

	// 돼지를 터치 했을 때 호출할 함수
	public void		OnTouchPiggy(int nPlayerIdx)
	{
		// 돼지 종류 설정
		int nNewPiggyIdx			= arrPiggyIdx[nPlayerIdx];
		// Steps to the next type not held by an active player, wrapping 19 to 0; ends because at
		// most 10 of 20 types are in use.
		while(true)
		{
			nNewPiggyIdx++;
			if(nNewPiggyIdx == nNumOfAllPiggy)
			{
				nNewPiggyIdx = 0;
			}
			bool bDuplicateFlag	= false;
			for(int nIdx = 0; nIdx < nNumOfPlayer; nIdx++)
			{
				if(nNewPiggyIdx == arrPiggyIdx[nIdx])
				{
					bDuplicateFlag = true;
					break;
				}
			}
			if(!bDuplicateFlag)
			{
				break;
			}
		}
		arrPiggyIdx[nPlayerIdx] = nNewPiggyIdx;
		arrPiggyMgr[nPlayerIdx].SetPiggy(arrPiggyIdx[nPlayerIdx]);

		// 인포메이션 캔버스에 정보 요청
		InfoCanvasMgr.ChangePiggyName(nPlayerIdx, nNewPiggyIdx);

		// If an inactive pig held the chosen type, move it to a type no pig holds, so all pig
		// types stay distinct.
		for(int nIdx = nNumOfPlayer; nIdx < arrPiggyIdx.Length; nIdx++)
		{
			if(arrPiggyIdx[nIdx] == nNewPiggyIdx)
			{
				int nFreePiggyIdx	= arrPiggyIdx[nIdx];
				while(true)
				{
					nFreePiggyIdx++;
					if(nFreePiggyIdx == nNumOfAllPiggy)
					{
						nFreePiggyIdx = 0;
					}
					bool bDuplicateFlag	= false;
					for(int nJdx = 0; nJdx < arrPiggyIdx.Length; nJdx++)
					{
						if(nFreePiggyIdx == arrPiggyIdx[nJdx])
						{
							bDuplicateFlag = true;
							break;
						}
					}
					if(!bDuplicateFlag)
					{
						break;
					}
				}

				arrPiggyIdx[nIdx] = nFreePiggyIdx;
				arrPiggyMgr[nIdx].SetPiggy(arrPiggyIdx[nIdx]);

				// 인포메이션 캔버스에 정보 요청
				InfoCanvasMgr.ChangePiggyName(nIdx, nFreePiggyIdx);
				break;
			}
		}
	}

	// 돼지 위치를 반환하는 함수
	public	Vector3		GetPiggyPosition(int nPlayerIdx)
	{
		return arrPiggyMgr[nPlayerIdx].GetBodyCubePosition();
	}

	// 카메라 적절한 위치를 반환하는 함수
	public	float		GetCameraXPosition()
	{
		float		fCameraXPos		= 0.0f;
		// Ten players gives 0; otherwise e.g. 3 players: -6.75 + 1.5*1 = -5.25, and 4 players:
		// -6.75 + 3.0 - 0.75 = -4.5.
		if(nNumOfPlayer != 10)
		{
			int		nNumOfHalfPlayer	= nNumOfPlayer / 2;
			fCameraXPos					= -6.75f + 1.5f * nNumOfHalfPlayer;
			if(nNumOfPlayer % 2 == 0)
			{
				fCameraXPos -= 0.75f;
			}
		}
		return fCameraXPos;
	}

	// 돼지를 준비 위치로 옮김
	public	void	PiggyMoveToReadyPosition(CanvasMode Mode, int nTgtPlayerNum)
	{
		// 돼지를 준비 위치로 옮김
		arrPiggyMgr[nTgtPlayerNum].MoveToReadyPosition(Mode);
	}

	// 타겟팅 효과를 보이게 함
	public	void	ShowTargetingEffect(int nTgtPlayerNum)
	{
		SoundMgr.PlayPiggyCrySound();
		arrPiggyMgr[nTgtPlayerNum].ShowCryLook(true);
		arrPiggyMgr[nTgtPlayerNum].ShowTargetingEffect();
	}

	// 울 때 표정 숨김
	public	void	HideCryLook(int nTgtPlayerNum)
	{
		// 울 때 표정 숨김
		arrPiggyMgr[nTgtPlayerNum].ShowCryLook(false);
	}

	// 돼지를 뛰기 시작 위치로 옮김
	public	void	MoveToRunningStartPosition(int nPlayerNum)
	{
		// 돼지를 뛰기 시작 위치로 옮김
		arrPiggyMgr[nPlayerNum].MoveToRunningStartPosition();
	}

	// 돼지를 뜀
	public	void	RunningPiggy(int nPlayerNum, float fMovingZFactor)
	{
		// 돼지를 뜀
		arrPiggyMgr[nPlayerNum].gameObject.transform.localPosition	+= new Vector3(0.0f, 0.0f, fMovingZFactor);
	}

	// 돼지를 준비 위치로 이동시킴
	public	void	SetReadyPosition(int nPlayerNum)
	{
		Vector3 vctTmpPos = arrPiggyMgr[nPlayerNum].gameObject.transform.localPosition;
		vctTmpPos.z = 3.5f;
		arrPiggyMgr[nPlayerNum].gameObject.transform.localPosition = vctTmpPos;
	}

	public void	EatGift(int nPlayerNum)
	{
		arrPiggyMgr[nPlayerNum].EatGift();
	}

	// 돼지를 보여주는 코루틴
	private IEnumerator	ShowPiggy(int nIdx)
	{
		arrPiggyMgr[nIdx].gameObject.SetActive(true);
		arrPiggyMgr[nIdx].ShowAnimation(AnimationMode.Idle);

		// 0.3초 대기
		yield return YieldInstructionCache.WaitForSeconds(0.3f);

		SoundMgr.PlayDropPiggySound();
		if(!arrShowParticleSys[nIdx].gameObject.activeSelf)
		{
			arrShowParticleSys[nIdx].gameObject.SetActive(true);
		}
		arrShowParticleSys[nIdx].Play();

		yield return null;
	}
}
