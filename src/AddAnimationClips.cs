/*
 * Stores an inspector-assigned object and a list of name strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddAnimationClips : MonoBehaviour
{
	public Object animationController;
	public List<string> clipsNames;
}
