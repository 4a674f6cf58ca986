/*
 * Declares a command that inherits SimpleCommand's Execute unchanged.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GuildFightRewardCmd : SimpleCommand {
}
