// The framework's managers are used across the game; a few files of the first commit name them without the using line.
global using Basic.Managers;
