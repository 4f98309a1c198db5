/*
 * Tracks reward packs waiting in the player's slots and the timed unlock each goes through. A pack
 * starts Queued, becomes Unlocking from a start time, turns UnlockedAndReady once its unlock
 * duration has passed, and is removed when opened. Only one pack may be past Queued at a time.
 * Adding, starting and completing a pack each save the file. Starting an unlock schedules a local
 * notification whose id is kept so it can be cleared when the pack is opened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SCPackSlotData
{
	public enum UnlockState {
		Queued,
		Unlocking,
		UnlockedAndReady,
		Complete,
		Locked = Queued // UIBagControl, UIPackItem: a won pack waiting in its slot to start unlocking
	}

	public string packID;
	public DateTime timeUnlockStart;
	public bool hasReducedTime;
	
	public UnlockState state;

	public bool WillAdOpenPack()
	{
		

		// True once less than 30 minutes of unlock time remain, since an ad removes that much; a
		// two-hour pack started at time T qualifies after T + 1h30m.
		return DateTime.Now > (timeUnlockStart + SCBackend.GetPack(packID).GetPackUnlockDuration() - SCPackSlotProgressData.DurationAdReduce);
	}
}


[Serializable]
public class SCPackSlotProgressData
{
	public const int MINUTES_REDUCE_WATCH_VIDEO = 30;
	public static TimeSpan DurationAdReduce { get { return new TimeSpan(0, MINUTES_REDUCE_WATCH_VIDEO, 0); } }

	/// <summary>
	/// Maximum number of packs held, including the one unlocking.
	/// </summary>
	public int SlotCount = 4;
	public List<SCPackSlotData> packsToOpen = new List<SCPackSlotData>();

	private string notifyUnlocked = "";
	private string notifyMissedOut = "";

	/// <summary>
	/// Returns false without any change when all slots are full.
	/// </summary>
	public bool AddPackToSlots(SCPack pack)
	{
		if(!HasSlotAvailable())
		{
			return false;
		}

		SCPackSlotData newPack = new SCPackSlotData();
		newPack.packID = pack.id;
		newPack.state = SCPackSlotData.UnlockState.Queued;

		
		packsToOpen.Add(newPack);

		SCMainData.SaveFile();

		return true;
	}

	/// <summary>
	/// Does nothing while another pack is unlocking, ready or complete, or if the chosen slot is
	/// not Queued; an out-of-range index throws.
	/// </summary>
	public void StartUnlockingSlot(int slotIndex)
	{
		if(!CanStartUnlockingSlot())
		{
			return;
		}

		if(packsToOpen[slotIndex].state == SCPackSlotData.UnlockState.Queued)
		{
			packsToOpen[slotIndex].state = SCPackSlotData.UnlockState.Unlocking;
			packsToOpen[slotIndex].timeUnlockStart = DateTime.Now;

			SCMainData.file.userData.notifications.ClearNotification(notifyMissedOut);

			DateTime timeToUnlock = GetTimeToUnlock(packsToOpen[slotIndex]);

			// The returned id is kept so CompletePackUnlock can cancel the reminder when the pack
			// is opened.
			notifyUnlocked = SCMainData.file.userData.notifications.ScheduleLocalNotification("FREE PACK READY!", "Claim your free Team Pack now!", timeToUnlock);

			SCMainData.SaveFile();
		}
	}

	/// <summary>
	/// Removes the slot regardless of its state; later slots shift down one index.
	/// </summary>
	public SCPack CompletePackUnlock(int index)
	{
		SCPackSlotData data = packsToOpen[index];

		packsToOpen.RemoveAt(index);

		SCMainData.file.userData.notifications.ClearNotification(notifyUnlocked);

		SCMainData.SaveFile();

		return SCBackend.GetPack(data.packID);
	}

	private bool CanStartUnlockingSlot()
	{
		if(packsToOpen.Exists(r=>r.state == SCPackSlotData.UnlockState.Unlocking || r.state == SCPackSlotData.UnlockState.UnlockedAndReady || r.state == SCPackSlotData.UnlockState.Complete))
		{
			return false;
		}

		return true;
	}

	public bool HasSlotAvailable()
	{
		if(packsToOpen.Count >= SlotCount)
		{
			return false;
		}

		return true;
	}

	public bool HasPackUnlocking()
	{
		return GetCurrentlyUnlockingPack() != null;
	}

	public SCPackSlotData GetCurrentlyUnlockingPack()
	{
		return packsToOpen.Find(r => r.state == SCPackSlotData.UnlockState.Unlocking);
	}

	public bool HasPackQueuedToUnlock()
	{
		return packsToOpen.Exists(r => r.state == SCPackSlotData.UnlockState.Queued);
	}

	public SCPackSlotData GetFirstQueuedPack()
	{
		return packsToOpen.Find(r => r.state == SCPackSlotData.UnlockState.Queued);
	}

	/// <summary>
	/// Returns the first UnlockedAndReady slot, or null.
	/// </summary>
	public SCPackSlotData HasPackReadyToOpen()
	{
		return packsToOpen.Find(r => r.state == SCPackSlotData.UnlockState.UnlockedAndReady);
	}

	public DateTime GetTimeToUnlock(SCPackSlotData data)
	{
		SCPack pck = SCBackend.GetPack(data.packID);

		return data.timeUnlockStart + pck.GetPackUnlockDuration();
	}

	/// <summary>
	/// Moves an unlocking pack to UnlockedAndReady once its unlock time has passed; this change is
	/// not saved here.
	/// </summary>
	public void ValidatePack(SCPackSlotData data)
	{
		if (data.state == SCPackSlotData.UnlockState.Unlocking && GetTimeToUnlock(data) < DateTime.Now)
		{
			data.state = SCPackSlotData.UnlockState.UnlockedAndReady;
		}
	}

	/// <summary>
	/// Moving the start time 30 minutes earlier pulls the unlock time forward by the same amount;
	/// the save file is not written here.
	/// </summary>
	public void WatchVideoReduceTime(SCPackSlotData data)
	{
		data.timeUnlockStart -= DurationAdReduce;

		data.hasReducedTime = true;

		SCAnalytics.TrackEvent("VideoAd", new Dictionary<string, object>() { { "pack", data.packID } });
	}

}
