/*
 * Mediator built with the base default constructor; it adds no notification handling.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class SocialMediator : Mediator
{
    public SocialMediator() : base() { }
}
