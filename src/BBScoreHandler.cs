/*
 * Empty serializable component with no fields or behavior of its own.
 */
using UnityEngine;
using System;

[Serializable]
public class BBScoreHandler : MonoBehaviour
{
}
