/*
 * Drives a download progress panel made of an info label, an error label and a fill sprite. Info
 * and Error each show their own label and hide the other, and Progress sets the sprite's
 * fillAmount. BindAssetBundleUpdate starts a coroutine that mirrors an AssetBundleUpdate every
 * frame until it completes or fails, and only one such coroutine is kept at a time.
 */
using System;
using System.Collections;
using UnityEngine;

using ABM;

public class ProgressBarController : MonoBehaviour
{
	public UILabel infoLabel;
	public UILabel errorLabel;
	public UISprite indicator;

	/// <summary>
	/// Handle of the running bind coroutine, kept so a new bind or UnbindAssetBundleUpdate can stop
	/// it.
	/// </summary>
	private Coroutine _updateCoroutine;

	public void Info(object message)
	{
		errorLabel.gameObject.SetActive(false);
		infoLabel.gameObject.SetActive(true);
		infoLabel.text = message.ToString();
	}

	/// <summary>
	/// percent is used directly as fillAmount, so callers pass a fraction such as 0.5 for half, not
	/// 50.
	/// </summary>
	public void Progress(float percent)
	{
		indicator.fillAmount = percent;
	}

	public void Progress(object message, float percent)
	{
		Info(message);
		Progress(percent);
	}

	public void Error(object message)
	{
		infoLabel.gameObject.SetActive(false);
		errorLabel.gameObject.SetActive(true);
		errorLabel.text = message.ToString();
	}

	public void UnbindAssetBundleUpdate()
	{
		if (_updateCoroutine != null)
		{
			StopCoroutine(_updateCoroutine);
		}
	}

	public void BindAssetBundleUpdate(AssetBundleUpdate update)
	{
		// Stops any previous binding first, so two coroutines never write to the same labels.
		UnbindAssetBundleUpdate();
		_updateCoroutine = StartCoroutine(BindAssetBundleUpdateCoroutine(update));
	}

	IEnumerator BindAssetBundleUpdateCoroutine(AssetBundleUpdate update)
	{
		// Polls once per frame; text and fill change only while the update reports running, and
		// the loop ends on completion or on the first error.
		while (!update.completed && update.error == null)
		{
			if (update.running)
			{
				Progress(BuildAssetBundleUpdateInfo(update), update.currentFileProgress);
			}
			yield return null;
		}

		if (update.error != null)
		{
			var file = update.Current;
            string reason = string.Empty;
            // The error is classified by the start of its string form: a disk-full IOException
            // gets its own reason, and anything else gets the general download failure reason.
            if (update.error.ToString().StartsWith("System.IO.IOException: Disk full"))
            {
                reason = "磁盘已满";
            }else{
                reason = "下载失败";
            }
			// currentFileIndex is zero-based, so index 2 of a 10-file list reads [3/10].
			Error(string.Format("[{0}/{1}] {2}: {3}", update.currentFileIndex + 1, update.updateList.Length, file.name, reason));
		}
		else
		{
			Progress("更新完成", 1);
		}
	}

	/// <summary>
	/// Bytes done are floor(currentFileProgress * size): progress 0.25 of a 4000-byte file gives
	/// 1000, and both numbers pass through ToReadableSize.
	/// </summary>
	string BuildAssetBundleUpdateInfo(AssetBundleUpdate update)
	{
		var file = update.Current;
		return string.Format("[{0}/{1}] {2}: {3}/{4}", 
			update.currentFileIndex + 1, 
			update.updateList.Length, 
			file.name,
			Zi.StringHelpers.ToReadableSize((int)Mathf.Floor(update.currentFileProgress * file.size)),
			Zi.StringHelpers.ToReadableSize(file.size));
	}
}
