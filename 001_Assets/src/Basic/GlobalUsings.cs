// The framework's managers and PureMVC are used across the game; a few files name them without the using line.
global using Basic.Managers;
global using PureMVC.Interfaces;
global using PureMVC.Patterns;
