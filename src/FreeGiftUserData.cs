/*
 * Serializable record of how many free gifts were taken and when the next is due, as DateTime
 * ticks; the -999 default means none is scheduled yet.
 */
using System;

using UnityEngine;

[Serializable]
public class FreeGiftUserData
{
	[SerializeField]
	private int giftsCount;
	[SerializeField]
	private long nextTimeStampReceivedFreeGift = -999;
	
	public long NextTimeStampReceivedFreeGift {
		get {
			return this.nextTimeStampReceivedFreeGift;
		}
		set {
			this.nextTimeStampReceivedFreeGift = value;
		}
	}
	
	public int GiftsCount {
		get {
			return this.giftsCount;
		}
		set {
			this.giftsCount = value;
		}
	}
}
