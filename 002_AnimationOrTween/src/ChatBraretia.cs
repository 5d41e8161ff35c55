/*
 * Runs in-flight Photon chat. Text from the field or the touch keyboard is broadcast as
 * ChatMessageEntered, and SendChatForReal sends it by RPC to every client. RPC_SendChatMessage
 * filters by side, splits long text and stores it through AddMessage. OnGUI draws the newest
 * messages each frame and polls the touch keyboard through GUI_mobile, while the room callbacks
 * enable or disable the component and the tap targets.
 */
using UnityEngine;
using System.Collections.Generic;
using P31Chat;

public  class ChatBraretia : Photon.MonoBehaviour {
	private GUIStyle guiStyleChatView;
	private GUIStyle guiStyleChatTextInput;
	Font font;
	private  Vector2 scrollPos = Vector2.zero;
	bool showChatTextBox;
	public  List<string> messages = new List<string>();
	string  chatInput = string.Empty;
	float  chatHeight ;

	public	InFlightPanelScript inFlightPanel;
	
	TouchScreenKeyboard keyboard;

	public TouchReceiver tapChat, tapChat2;
	
	GameObject player;
	
	int maxChatMessage = 6;
	int msgMaxLen = 45;
	float lastUnfocusTime;
	
	float OriginalCamFOV;
	
	void Start () {
		maxChatMessage =6;
		font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
	}

	void PhotonNetworkJoinedRoom(){
		if(!PhotonNetwork.offlineMode && Global.onlineMode == Global.OnlineMode.Unlimited){
			AddMessage("To chat with ALL people on both side,");
			AddMessage("include a period (.) in your sentence.");
			AddMessage("Enter \"clr\" to empty chat box.");
		}
	}
	
	void OnGUI () {
		guiStyleChatView = new GUIStyle();
		guiStyleChatView.font = font ;
		guiStyleChatView.fontStyle = FontStyle.Bold;
		guiStyleChatView.normal.textColor = Color.red;
		guiStyleChatView.fontSize = GlobalGraphics.chatTextSize;
		GUI.color = Color.red;
		
		chatHeight = Screen.height /2f;	// to limit it to the height of message
		
		GUILayout.BeginArea (new Rect(0,Screen.height/18f, Screen.width, chatHeight));
		// Setting the scroll to Count*20 every frame keeps the view on the newest lines.
		scrollPos = new Vector2(0,messages.Count*20);
		scrollPos = GUILayout.BeginScrollView(scrollPos  );	// the height of the text label..
		// Only the last maxChatMessage (6) entries are drawn. With 3 messages, i starts at -3 and
		// the negative indices are skipped.
		for(int i=messages.Count-maxChatMessage;i<messages.Count;i++){
			if(i>=0){
				string msg = messages[i];
				if(msg.Contains("[ALL]")){
					guiStyleChatView.normal.textColor = Color.magenta;
				}else{
					guiStyleChatView.normal.textColor = Color.red;
				}
				GUILayout.Label(msg, guiStyleChatView  );
			}
		}
		GUILayout.EndScrollView();
		GUI_mobile();
		GUILayout.EndArea();
	}
	void GUI_pc(){
		GUILayout.BeginHorizontal();
			
		GUI.SetNextControlName("ChatField");
		if(showChatTextBox){
			chatInput = GUILayout.TextField(chatInput , GUILayout.MinWidth(Screen.width));
			if(Event.current.type == EventType.Repaint) GUI.FocusControl("ChatField");
		}
			
		int key = Event.current.character;
		if(Event.current.type == EventType.KeyDown ){
			// 10 is newline and 27 is Escape. Either one closes the field when it has focus, but
			// only newline sends.
			if(key==10 || key==27) {
				if (GUI.GetNameOfFocusedControl() == "ChatField"){
					if(player) player.BroadcastMessage("LockThrottle", false, SendMessageOptions.DontRequireReceiver);

					if(key==10) SendChat(PhotonTargets.All);

					lastUnfocusTime = Time.time;
					GUI.FocusControl(string.Empty);
					GUI.UnfocusWindow();

					showChatTextBox = false;
				}else{
					// The 0.1 s gap after closing stops the same Enter from reopening the box at
					// once.
					if(lastUnfocusTime<Time.time-.1f && key==10){
						if(player) player.BroadcastMessage("LockThrottle", true);
						showChatTextBox = true;
					}
				}
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}
	
	
	void TouchTap (string source){
		if(PhotonNetwork.offlineMode) return;	// no chat for single player mode

		if(source == "tapChat"){
			keyboard = TouchScreenKeyboard.Open(chatInput);
		}
	}
	
	void GUI_mobile(){
		if(player == null) player = GameObject.FindGameObjectWithTag("Player");
		
		if(keyboard != null){
			// Only a keyboard that finished without being cancelled sends, and its text replaces
			// chatInput first.
			if (keyboard.done && !keyboard.wasCanceled) {
				chatInput = keyboard.text;
				keyboard = null;
				SendChat(PhotonTargets.All);
			}
		}
		
	}
	
	void SendChat(PhotonTargets target){
		if(chatInput!=string.Empty){
			BroadcastMessage("ChatMessageEntered", chatInput);
			chatInput = string.Empty;
		}
	}
	void SendChatForReal(string chatInput){
		if(chatInput!=string.Empty){
			photonView.RPC("RPC_SendChatMessage", PhotonTargets.All, chatInput, Global.playerSide);
		}
	}
	
	[RPC]
	void RPC_SendChatMessage(string text, int senderSide, PhotonMessageInfo info){
		// A period anywhere marks the message for both sides. Otherwise, messages from the other
		// side are dropped unless the online mode is Unlimited.
		if(text.Contains(".")){
			text = "[ALL]: " + text;
		}else if(senderSide != Global.playerSide && Global.onlineMode != Global.OnlineMode.Unlimited){
			return;
		}
		
		string msg1 = string.Empty, msg2 = string.Empty;
		// Text is cut into at most two 45-character lines. For example, 100 characters gives
		// characters 0-44 and 45-89, and the last 10 are not shown.
		if(text.Length>msgMaxLen){
			msg1 = text.Substring(0,msgMaxLen);
			msg2 = text.Substring(msgMaxLen,Mathf.Min(msgMaxLen, text.Length-msgMaxLen));
		} else {
			msg1 = text;
		}

		AddMessage("["+info.sender+"("+ info.sender.ID +")] " + msg1);
		if(msg2!=string.Empty){
			AddMessage("[" +info.sender + "] " + msg2);
		}
	}
	
	public  void AddMessage(string text){
		audio.Play();
		messages.Add(text);
		// The list keeps the newest 15 messages and drops the oldest.
		if(messages.Count>15){
			messages.RemoveAt(0);
		}
	}
	
	public void ClearChat(){
		messages.Clear();
	}
	
	void OnLeftRoom(){
		enabled = false;
	}
	void OnJoinedRoom(){
		enabled = true;
		
		// Tap targets are hidden in offline play, which matches TouchTap ignoring taps there.
		if(PhotonNetwork.offlineMode){
			tapChat.renderer.enabled = false;
			tapChat2.renderer.enabled = false;
		}else{
			tapChat.renderer.enabled = true;
			tapChat2.renderer.enabled = true;
		}
	}
	void OnCreatedRoom(){
		enabled = true;
	}
}
