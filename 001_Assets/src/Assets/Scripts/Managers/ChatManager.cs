/*
 * Holds guild, world and private chat messages, newest first. It fills a whole channel from the
 * server's full list (28002) and merges pushed updates (28004), which cap each channel at 30. Each
 * change is announced with GET_MSG. Init must run before messages arrive; Clear only detaches the
 * handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic.Net.Protocol;
using Basic.Managers;
using NetProtocol;
public class ChatManager : IManager {
	
	public const int GUILD_CHAT = 1;
	public const int WORLD_CHAT = 2;
	public const int PRIVATE_CHAT = 3;
	public const int MAX_CHAT_COUNT = 30;
	public const string GET_MSG = "GET_MSG";
	
    private List<Get_msgDown> _newsGuild = new List<Get_msgDown>();
	private List<Get_msgDown> _newsWorld = new List<Get_msgDown>();
    private List<Get_msgDown> _newsPrivate = new List<Get_msgDown>();

	/// <summary>
	/// Replaced by the server's chatTimes on each full list; the setter lets other code change it
	/// in between.
	/// </summary>
	private int _iChatTimes; //聊天次数
	/// <summary>
	/// Throws if called after the static instance exists, so instance is the only way to reach the
	/// manager.
	/// </summary>
	private ChatManager() {
		if(_instance != null) {
			throw new UnityException("Error: Please use instance to get ChatManager.");
		}
    }
	private static ChatManager _instance = new ChatManager();
	public List<Get_msgDown> newsGuild { get { return _newsGuild; } }
	public List<Get_msgDown> newsWorld { get { return _newsWorld; } }
	public List<Get_msgDown> newPrivate { get { return _newsPrivate; } }

	public static ChatManager instance { get { return _instance; } }
	
	public int ChatTimes  {
		get {
			return _iChatTimes;
		}
		set {
			_iChatTimes = value;
		}
	}
	
	//--------------------------------------
    // Public methods
    //--------------------------------------
	public void Init() {
		_newsGuild = new List<Get_msgDown>();
		_newsWorld = new List<Get_msgDown>();
		_newsPrivate = new List<Get_msgDown>();
		_iChatTimes = 0;
        ProtocolManager.AddListener<PtAction<Get_msg_list>>(28002, _OnGetNews);
        ProtocolManager.AddListener<PtAction<Get_msgDown[]>>(28004, _UpdateNews);
	}

	/// <summary>
	/// Only unregisters the handlers; the message lists and chat count survive until the next Init
	/// replaces them.
	/// </summary>
	public void Clear() {
        ProtocolManager.RemoveListener<PtAction<Get_msg_list>>(28002, _OnGetNews);
        ProtocolManager.RemoveListener<PtAction<Get_msgDown[]>>(28004, _UpdateNews);
	}
    //--------------------------------------
    // PRIVATE
    //--------------------------------------
    private void _OnGetNews(int errCode, Get_msg_list down = null) {
        if (errCode == 0) {
            _iChatTimes = down.chatTimes;
			if(down.chatList.Length>0) {
	            Array.Sort(down.chatList,(Get_msgDown d1, Get_msgDown d2)=>{
	                if (d1.time < d2.time) {
	                    return 1;
	                } else if(d1.time > d2.time) {
	                    return -1;
	                } else {
	                    return 0;
	                }			
	            });
				
				switch(down.chatList[0].type) {
				case GUILD_CHAT :
					_newsGuild.Clear();
					_newsGuild.AddRange(down.chatList);
					break;
				case WORLD_CHAT :
					_newsWorld.Clear();
					_newsWorld.AddRange(down.chatList);
					break;
				case PRIVATE_CHAT :
					_newsPrivate.Clear();
					_newsPrivate.AddRange(down.chatList);
					break;
				default :
					break;
				}

			}
			EventManager.instance.DispatchEvent(instance, GET_MSG);
        }
    }

    /// <summary>
    /// An error code sends nothing. A null array with success still dispatches GET_MSG without
    /// changing any list.
    /// </summary>
    private void _UpdateNews(int errCode, Get_msgDown[] down = null) {
        if (errCode == 0) {
			if(down!=null) {
	            Array.Sort(down, (Get_msgDown d1, Get_msgDown d2) => {
	                if (d1.time < d2.time) {
	                    return 1;
	                } else if (d1.time > d2.time) {
	                    return -1;
	                } else {
	                    return 0;
	                }
	            });

				// Walks the newest-first array from its oldest end, inserting each message at
				// index 0, so the newest message ends up first. Example: a channel already holding
				// 30 drops its last, oldest entry before each insert.
				for (int i = down.Length - 1; i >= 0; i--) {
	                switch(down[i].type) {
	                case GUILD_CHAT :
	                    if(_newsGuild.Count >= MAX_CHAT_COUNT) {
	        				_newsGuild.RemoveAt(_newsGuild.Count-1);
	        			}
	        			_newsGuild.Insert(0, down[i]);
						break;
	                case WORLD_CHAT :
	                    if(_newsWorld.Count >= MAX_CHAT_COUNT) {
	        				_newsWorld.RemoveAt(_newsWorld.Count-1);
	        			}
	        			_newsWorld.Insert(0, down[i]);
						break;
	                case PRIVATE_CHAT :
	                    if(_newsPrivate.Count >= MAX_CHAT_COUNT) {
	        				_newsPrivate.RemoveAt(_newsPrivate.Count-1);
	        			}
	        			_newsPrivate.Insert(0, down[i]);
						break;
	                default :
	                    break;
	                }
				}
			}
            EventManager.instance.DispatchEvent(instance, GET_MSG);
        }   
    }
}
