// Chat's panels name its proxy without the using line, and its notes also as ChatNote.
global using com.BelleNix.Chat;
global using ChatNote = com.BelleNix.Chat.ChatNotes;
