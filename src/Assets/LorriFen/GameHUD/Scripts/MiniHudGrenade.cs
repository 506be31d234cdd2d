/*
 * Adds nothing to MiniHudWeapon, so it behaves exactly as its base class does.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
public class MiniHudGrenade : MiniHudWeapon {

}
}
