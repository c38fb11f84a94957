/*
 * Empty abstract base shared by the asset-loading factories; it declares no members.
 */
using UnityEngine;

public abstract class IAssetsFactory
{

}
