/*
 * Cheers by firing the Cheer trigger on every audience animator and, when asked, playing one
 * randomly picked clip through a single audio source.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Random = UnityEngine.Random;

public class DumbBackgroundController : BackgroundController {
	const string CheerAnimationTriggerName = "Cheer";
	
	[SerializeField] AudioSource cheerAudioSource;
	[SerializeField] List<AudioClip> cheerAudioClips = new List<AudioClip>();
	[SerializeField] List<Animator> audienceAnimators = new List<Animator>();
	
	public override void Cheer(bool soundFx) {
	    for (int i = 0; i < audienceAnimators.Count; i++)
	        audienceAnimators[i].SetTrigger(CheerAnimationTriggerName);
	    
	    if (soundFx)
	        PlayRandomCheerSound();
	}
	
	private void PlayRandomCheerSound() {
	    cheerAudioSource.clip = GetRandomCheerAudioClip();
	    cheerAudioSource.Play();
	}

	private AudioClip GetRandomCheerAudioClip() {
	    // Integer Random.Range excludes its max, giving 0 to Count - 1, so at least one clip is
	    // needed.
	    return cheerAudioClips[Random.Range(0, cheerAudioClips.Count)];
	}
}
