using UnityEngine;

#region Enums
/// <summary>
/// NONE while a post is on its way.
/// </summary>
public enum SOCIAL_STATUS {NONE, SHARE_OK, SHARE_FAIL};
#endregion

/// <summary>
/// Hands a post to the phone's share sheet and keeps how it ended in socialPostFinished.
/// </summary>
public class SocialScript : MonoBehaviour
{
	public SOCIAL_STATUS socialPostFinished = SOCIAL_STATUS.NONE;

	public void postToSocial(string text, string fileName, Texture2D picture)
	{
		socialPostFinished = SOCIAL_STATUS.NONE;
		ShareSheet.Share(text, fileName, picture, delegate(bool shared)
		{
			socialPostFinished = shared ? SOCIAL_STATUS.SHARE_OK : SOCIAL_STATUS.SHARE_FAIL;
		});
	}
}
