/*
 * Empty MonoBehaviour base that every EL_Singleton<T> shares as one non-generic type.
 */
using UnityEngine;

public abstract class EL_SingletonBase : MonoBehaviour
{
}
