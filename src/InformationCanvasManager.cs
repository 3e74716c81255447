/*
 * Runs the overlay canvas that labels each piggy with its player number and name, the end-of-game
 * result panel and the graphics-quality button. The name labels are children of
 * PlayerTextParentObj. Start places them over PiggyEnvironmentMgr's piggy positions, and once
 * ShowPiggyName has run, Update places them again every frame. PiggyEnvironmentMgr calls
 * ChangePlayerNumber and ChangePiggyName to keep the labels matched to the piggies.
 * ShowResultPanel colours and animates the result panel, and OnTouchResultPanel accepts a touch
 * only after that animation, then calls GameMgr.FinishGame.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// class InformationCanvasManager : 플레이어 돼지 이름 정보를 담을 클래스
public class InformationCanvasManager : MonoBehaviour
{
	public GameManager			GameMgr;
	public SoundManager			SoundMgr;
	public PiggyEnvironmentManager	PiggyEnvironmentMgr;
	public GameObject			PlayerTextParentObj;
	public GameObject                               GraphicQualityButtonObj;
	public GameObject			ResultPanelObj;
	public Image				ResultBGImage;
	public Text[]				arrResultText;
	/// <summary>
	/// Set by ShowPiggyName and not cleared in this class; it gates the per-frame repositioning in
	/// Update.
	/// </summary>
	private	bool				bShowPiggyNameFlag;
	/// <summary>
	/// Label i belongs to player i, in the child order returned by GetComponentsInChildren.
	/// </summary>
	private Text[]				arrPiggyNameText;
	private	RectTransform		InfoCanvasRectTrans;
	/// <summary>
	/// Half the canvas size, subtracted to turn a point measured from the bottom-left corner into
	/// one measured from the centre.
	/// </summary>
	private Vector2				vctUIOffset;
	private string[]			arrPiggyName;
	/// <summary>
	/// Result backgrounds loaded from Resources/UI/Result; ShowResultPanel picks entries 0 to 4 by
	/// game mode, in the order LoadAll returns them.
	/// </summary>
	private Sprite[]                    arrResImgSprite;
	/// <summary>
	/// True only between the end of ShowResultPanelAnimation and the first touch it accepts.
	/// </summary>
	private bool                        bCheckTouch;

	// 깨어났을 때
	private void Awake()
	{
		// Indexed by piggy kind 0 to 19, the same count of 20 that PiggyEnvironmentManager uses
		// for nNumOfAllPiggy.
		arrPiggyName				= new string[20];
		arrPiggyName[0]				= "저스트 피기";
		arrPiggyName[1]				= "핑크 피기";
		arrPiggyName[2]				= "땡땡 피기";
		arrPiggyName[3]				= "블랙 피기";
		arrPiggyName[4]				= "꽃 피기";
		arrPiggyName[5]				= "신사 피기";
		arrPiggyName[6]				= "펑크 피기";
		arrPiggyName[7]				= "해적 피기";
		arrPiggyName[8]				= "덕후 피기";
		arrPiggyName[9]				= "부끄 피기";
		arrPiggyName[10]			= "교수 피기";
		arrPiggyName[11]			= "엘리트 피기";
		arrPiggyName[12]			= "사모아 피기";
		arrPiggyName[13]			= "파티 피기";
		arrPiggyName[14]			= "도둑 피기";
		arrPiggyName[15]			= "마녀 피기";
		arrPiggyName[16]			= "크로스 피기";
		arrPiggyName[17]			= "황소 피기";
		arrPiggyName[18]			= "헐크 피기";
		arrPiggyName[19]			= "골드 피기";

		// 각종 변수 설정
		arrResImgSprite = Resources.LoadAll<Sprite>("UI/Result");

		// 결과 UI 숨김
		ResultPanelObj.SetActive(false);

		// 품질 설정 업데이트
		UpdateGraphicQualityButton(GameMgr.GetQuality());
	}

	// 시작
	private void Start()
	{
		// 각종 변수 설정
		InfoCanvasRectTrans	= GetComponent<RectTransform>();
		// On a 1920x1080 canvas this gives (960, 540).
		vctUIOffset			= new Vector2((InfoCanvasRectTrans.sizeDelta.x / 2.0f), (InfoCanvasRectTrans.sizeDelta.y / 2.0f));
		arrPiggyNameText	= PlayerTextParentObj.GetComponentsInChildren<Text>();
		for(int nIdx = 0; nIdx < arrPiggyNameText.Length; nIdx++)
		{
			// 텍스트 위치 설정
			Vector3 vctPos					= PiggyEnvironmentMgr.GetPiggyPosition(nIdx);
			// Lifts the anchor 0.9 world units above the body cube position so the label sits
			// above the piggy.
			vctPos.y += 0.9f;
			// Viewport coordinates run from 0 to 1 starting at the bottom left. Scaling by
			// sizeDelta and subtracting vctUIOffset turns them into canvas units from the centre.
			// For example, (0.25, 0.5) on 1920x1080 gives (480, 540) minus (960, 540), which is
			// (-480, 0).
			Vector2 vctScreenPoint			= Camera.main.WorldToViewportPoint(vctPos);
			Vector2 vctCorrectScreenPoint	= new Vector2((vctScreenPoint.x * InfoCanvasRectTrans.sizeDelta.x), (vctScreenPoint.y * InfoCanvasRectTrans.sizeDelta.y));
			arrPiggyNameText[nIdx].transform.localPosition = vctCorrectScreenPoint - vctUIOffset;
			// The initial name uses the player index as the piggy-kind index, which matches
			// arrPiggyIdx starting at its own index in PiggyEnvironmentManager. For example, index
			// 2 gives "PLAYER 03" and the third name.
			arrPiggyNameText[nIdx].text = "PLAYER " + (nIdx + 1).ToString("00") + "\n" + arrPiggyName[nIdx];

			// 텍스트 숨김
			arrPiggyNameText[nIdx].gameObject.SetActive(false);
		}
	}

	// 프레임마다 호출되는 함수
	private void Update()
	{
		// Repeats the Start placement every frame so the labels follow moving piggies; hidden
		// labels are moved too.
		if(bShowPiggyNameFlag)
		{
			for(int nIdx = 0; nIdx < arrPiggyNameText.Length; nIdx++)
			{
				// 텍스트 위치 설정
				Vector3 vctPos					= PiggyEnvironmentMgr.GetPiggyPosition(nIdx);
				vctPos.y += 0.9f;
				Vector2 vctScreenPoint			= Camera.main.WorldToViewportPoint(vctPos);
				Vector2 vctCorrectScreenPoint	= new Vector2((vctScreenPoint.x * InfoCanvasRectTrans.sizeDelta.x), (vctScreenPoint.y * InfoCanvasRectTrans.sizeDelta.y));
				arrPiggyNameText[nIdx].transform.localPosition = vctCorrectScreenPoint - vctUIOffset;
			}
		}
	}

	// 돼지 이름을 보여줌
	public void ShowPiggyName()
	{
		// Shows only the first nNumOfPlayer labels; the others keep their current state.
		int nNumOfPlayer = PiggyEnvironmentMgr.GetPlayerNumber();
		for(int nIdx = 0; nIdx < nNumOfPlayer; nIdx++)
		{
			arrPiggyNameText[nIdx].gameObject.SetActive(true);
		}

		// 돼지 이름을 보여줌
		bShowPiggyNameFlag = true;
	}

	// 돼지 이름을 숨김
	public void		HidePiggyName(int nPlayerIdx)
	{
		// 텍스트 숨김
		arrPiggyNameText[nPlayerIdx].gameObject.SetActive(false);
	}

	// 플레이어 숫자 바꿀 때 호출하는 함수
	public void ChangePlayerNumber(int nPlayerNum)
	{
		// 텍스트 숨김
		for(int nIdx = 0; nIdx < arrPiggyNameText.Length; nIdx++)
		{
			// For example, nPlayerNum 4 shows labels 0 to 3 and hides the rest.
			if(nIdx < nPlayerNum)
			{
				arrPiggyNameText[nIdx].gameObject.SetActive(true);
			}
			else
			{
				arrPiggyNameText[nIdx].gameObject.SetActive(false);
			}
		}
	}

	// 돼지 이름 바꾸는 함수
	public void ChangePiggyName(int nPlayerIdx, int nPiggyIdx)
	{
		// nPiggyIdx indexes arrPiggyName, so it must be 0 to 19.
		arrPiggyNameText[nPlayerIdx].text = "PLAYER " + (nPlayerIdx + 1).ToString("00") + "\n" + arrPiggyName[nPiggyIdx];
	}

	// 결과 패널 터치 했을 때 호출할 함수
	public void OnTouchResultPanel()
	{
		// Touches arriving before the panel animation finishes are ignored.
		if(bCheckTouch)
		{
			SoundMgr.PlayTouchSound();
			// Cleared before FinishGame, so a repeated touch cannot finish the game a second time.
			bCheckTouch				= false;
			ResultPanelObj.SetActive(false);
			GameMgr.FinishGame();
		}
	}

	// 결과 패널 보여줌
	public void		ShowResultPanel(CanvasMode Mode, int nTgtPlayerNum)
	{
		// The mode chooses a background sprite (0 to 4) and one colour applied to all three texts;
		// any other mode keeps the previous sprite and colours.
		switch(Mode)
		{
			case CanvasMode.CardGame :
				ResultBGImage.sprite					= arrResImgSprite[0];
				arrResultText[0].color					= new Color(239.0f / 255.0f, 60.0f / 255.0f, 93.0f / 255.0f);
				arrResultText[1].color					= new Color(239.0f / 255.0f, 60.0f / 255.0f, 93.0f / 255.0f);
				arrResultText[2].color					= new Color(239.0f / 255.0f, 60.0f / 255.0f, 93.0f / 255.0f);
				break;

			case CanvasMode.RunningGame :
				ResultBGImage.sprite					= arrResImgSprite[1];
				arrResultText[0].color					= new Color(231.0f / 255.0f, 126.0f / 255.0f, 36.0f / 255.0f);
				arrResultText[1].color					= new Color(231.0f / 255.0f, 126.0f / 255.0f, 36.0f / 255.0f);
				arrResultText[2].color					= new Color(231.0f / 255.0f, 126.0f / 255.0f, 36.0f / 255.0f);
				break;

			case CanvasMode.PushWallGame :
				ResultBGImage.sprite					= arrResImgSprite[2];
				arrResultText[0].color					= new Color(239.0f / 255.0f, 197.0f / 255.0f, 20.0f / 255.0f);
				arrResultText[1].color					= new Color(239.0f / 255.0f, 197.0f / 255.0f, 20.0f / 255.0f);
				arrResultText[2].color					= new Color(239.0f / 255.0f, 197.0f / 255.0f, 20.0f / 255.0f);
				break;

			case CanvasMode.GiftGame :
				ResultBGImage.sprite					= arrResImgSprite[3];
				arrResultText[0].color					= new Color(150.0f / 255.0f, 90.0f / 255.0f, 166.0f / 255.0f);
				arrResultText[1].color					= new Color(150.0f / 255.0f, 90.0f / 255.0f, 166.0f / 255.0f);
				arrResultText[2].color					= new Color(150.0f / 255.0f, 90.0f / 255.0f, 166.0f / 255.0f);
				break;

			case CanvasMode.ChickenGame :
				ResultBGImage.sprite					= arrResImgSprite[4];
				arrResultText[0].color					= new Color(142.0f / 255.0f, 195.0f / 255.0f, 81.0f / 255.0f);
				arrResultText[1].color					= new Color(142.0f / 255.0f, 195.0f / 255.0f, 81.0f / 255.0f);
				arrResultText[2].color					= new Color(142.0f / 255.0f, 195.0f / 255.0f, 81.0f / 255.0f);
				break;
		}

		// nTgtPlayerNum is zero-based, so 0 shows "PLAYER 01".
		arrResultText[1].text		= "PLAYER " + (nTgtPlayerNum + 1).ToString("00");
		StartCoroutine("ShowResultPanelAnimation");
	}

	// 결과 패널 보여주는 애니메이션 코루틴
	private	IEnumerator	ShowResultPanelAnimation()
	{
		// 1.5초 대기
		yield return YieldInstructionCache.WaitForSeconds(1.5f);

		SoundMgr.PlayFinishGameSound();

		// Starts at 3x and shrinks by 0.2 over ten steps: 3 - 10 x 0.2 = 1.
		ResultPanelObj.transform.localScale = new Vector3(3, 3, 3);
		ResultPanelObj.SetActive(true);
		float		fDownScaleFactor	= 0.2f;

		for(int nAniIdx = 0; nAniIdx < 10; nAniIdx++)
		{
			ResultPanelObj.transform.localScale -= new Vector3(fDownScaleFactor, fDownScaleFactor, fDownScaleFactor);

			// 0.01초 대기
			yield return YieldInstructionCache.WaitForSeconds(0.01f);
		}
		// Snaps to exactly one to remove floating-point drift left by the subtractions.
		ResultPanelObj.transform.localScale = Vector3.one;
		// Touches on the panel are accepted only from this point.
		bCheckTouch						= true;

		yield return null;
	}

        /// <summary>
        /// Cycles the quality Low, then Medium, then High, then back to Low, stores it in GameMgr,
        /// applies it, and refreshes the button to match.
        /// </summary>
        public void OnClickQualitySetting()
        {
                GraphicQuality quality = GameMgr.GetQuality();
                if(quality == GraphicQuality.Low)
                {
                        quality = GraphicQuality.Medium;
                }
                else if(quality == GraphicQuality.Medium)
                {
                        quality = GraphicQuality.High;
                }
                else if(quality == GraphicQuality.High)
                {
                        quality = GraphicQuality.Low;
                }
                GameMgr.SetQuality(quality);
                GameMgr.UpdateQuality();

                UpdateGraphicQualityButton(quality);
        }

        public void UpdateGraphicQualityButton(GraphicQuality quality)
        {
                // If the quality is none of the three levels, this colour and empty text are used.
                Color color = new Color(0.54f, 1.0f, 1.0f);
                string text = string.Empty;
                switch(quality)
                {
                        case GraphicQuality.Low :
                                color = new Color(153.0f / 255.0f, 153.0f / 255.0f, 1.0f);
                                text = "Low";
                                break;
                        case GraphicQuality.Medium :
                                color = new Color(0.5f, 0.5f, 1.0f);
                                text = "Medium";
                                break;
                        case GraphicQuality.High :
                                color = new Color(102.0f / 255.0f, 102.0f / 255.0f, 1.0f);
                                text = "High";
                                break;
                }
                GraphicQualityButtonObj.GetComponent<Image>().color = color;
                // Only the first Text under the button receives the label.
                GraphicQualityButtonObj.GetComponentsInChildren<Text>()[0].text = text;
        }
}
