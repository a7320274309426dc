/*
 * Sample buttons that forward ad requests to ManagerGoogle.Instance. banner_toggle chooses between
 * the small banner and the native banner for the show, hide and move actions, and the state of
 * home_toggle is passed as the first argument of every show call. Each move button refreshes the
 * chosen banner at one fixed AdPosition.
 */
using static FenveFen.AdsInterop;
using UnityEngine;
using UnityEngine.UI;

public class AdsDemo : MonoBehaviour
{
	public Toggle banner_toggle;
	public Toggle home_toggle;

	public void ShowInterstitial()
	{
		ManagerGoogle.Instance.ShowFullscreenBanner(IsHome(), true);
	}

	public void ShowRewarded()
	{
		ManagerGoogle.Instance.ShowRewardedVideoAd(IsHome());
	}

	public void ShowBanner()
	{
		var isHome = IsHome();
		if(IsBanner())
		{
			ManagerGoogle.Instance.ShowSmallBanner(isHome);
		}
		else
		{
			ManagerGoogle.Instance.ShowNativeBanner(isHome);
		}
	}

	public void HideBanner()
	{
		if(IsBanner())
		{
			ManagerGoogle.Instance.HideSmallBanner(true);
		}
		else
		{
			ManagerGoogle.Instance.HideNativeBanner(true);
		}
	}

	private void MoveAdsToPos(AdPosition pos)
	{
		if(IsBanner()) 
		{
			// Each banner kind is refreshed with its own fixed size: 320x50 for the small banner
			// and the minimal 320x80 layout for the native one.
			ManagerGoogle.Instance.RefreshSmallBanner(pos, AdSize.Standard_banner_320x50);
		}
		else
		{
			ManagerGoogle.Instance.RefreshNativeBanner(pos, AdSize.Native_banner_minimal_320x80);
		}
	}

	public void MoveAdsToTop()
	{
		MoveAdsToPos(AdPosition.Top_Centered);
	}

	public void MoveAdsToTopRight()
	{
		MoveAdsToPos(AdPosition.Top_Right);
	}

	public void MoveAdsToTopLeft()
	{
		MoveAdsToPos(AdPosition.Top_Left);
	}

	public void MoveAdsToBottom()
	{
		MoveAdsToPos(AdPosition.Bottom_Centered);
	}

	public void MoveAdsToBottomRight()
	{
		MoveAdsToPos(AdPosition.Bottom_Right);
	}

	public void MoveAdsToBottomLeft()
	{
		MoveAdsToPos(AdPosition.Bottom_Left);
	}

	private bool IsBanner()
	{
		return banner_toggle.isOn;
	}

	private bool IsHome()
	{
		return home_toggle.isOn;
	}
}
