/*
 * Debug tooling to save and reload match board states. Saving sends a SEND_SAVED_STATE message to
 * the game server. SetState takes a board string and, when flagged, writes it as a .json file in a
 * folder under the user's Documents, then queues a modal with the outcome. Loading reads a state
 * from local files, or downloads it as an issue-tracker attachment, and sends it in a
 * LOAD_SAVED_STATE message. The gameState field holds the name or id to load, and movesBack holds
 * how many operations back to save.
 */
using MatchLogic;
using Newtonsoft.Json.Linq;
using RainierClientSDK;
using SharedSDKUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TMPro;
using LANNOLIX.Coroutines;
using UnityEngine;
using UnityEngine.Networking;


public class TestSetBoardState : ManagerSingleton<TestSetBoardState>
{
    private OperationSaver opSaver;
    private int movesBack = 0;
    public string boardState;

    /// <summary>
    /// Both folders end in a slash because several paths below are built by plain concatenation,
    /// e.g. gameStatesFolder + name + ".json".
    /// </summary>
    private readonly string gameStatesFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/RainierGameStates/";
    private readonly string savedOperationsFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/RainierSavedOperations/";

    private readonly string url = "https://issues.example";
    private readonly string user = "<ISSUE_TRACKER_USER>";
    private readonly string access = "<ISSUE_TRACKER_TOKEN>";

    /// <summary>
    /// Empty means nothing selected: SaveGameStateLocally and LoadState send nothing while it is
    /// empty.
    /// </summary>
    private string gameState = "";
    private string fileExtension = ".json";
    private string deprecatedFileExtension = ".txt";

    #region ManagerSingleton

    public override List<Type> Dependencies { get { return new List<Type>(new Type[] { typeof(DebugManager), typeof(RainierManager) }); } }

    protected override IEnumerator Initialize()
    {
        yield break;
    }
    #endregion

    #region Debug Console

    private void AddDebugCommands()
    {
    }

    /// <summary>
    /// Lists operations newest first, numbered by how many steps back each is, and wraps the one at
    /// movesBack in red rich-text tags. With three operations, i runs 2, 1, 0 and index runs 0, 1,
    /// 2, so a movesBack of 1 highlights savedOperations[1].
    /// </summary>
    private string PrintAllOperations()
    {
        if (opSaver.savedOperations.Count > 0)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = opSaver.savedOperations.Count - 1; i >= 0; i--)
            {
                int index = opSaver.savedOperations.Count - i - 1;
                if (index == movesBack) { builder.AppendLine("<color=red>" + index + ") " + opSaver.savedOperations[i].PrintInfo() + "</color>"); }
                else { builder.AppendLine(index + ") " + opSaver.savedOperations[i].PrintInfo()); }
            }
            return builder.ToString();
        }
        return "There are no operations";
    }

    private void SetGameState(string gs)
    {
        gameState = gs;
        // Also persisted in PlayerPrefs under "LastSavedGameState", so the choice outlives the
        // session.
        PlayerPrefs.SetString("LastSavedGameState", gameState);
    }

    private void SetMovesBack(float mb)
    {
        // The value arrives as a float and is rounded, e.g. 2.6 becomes 3. The refreshes then
        // redraw the debug sliders and messages with the new count.
        movesBack = Mathf.RoundToInt(mb);
        MonoSingleton<DebugLayover>.instance.EasyDebug.RefreshItems<DebugSlider>();
        MonoSingleton<DebugLayover>.instance.EasyDebug.RefreshItems<DebugMessage>();
    }

    private void SaveGameStateLocally()
    {
        if (gameState != "")
        {
            // Payload is {name, moves back, true}; SaveGameStateForBytes sends the same shape with
            // false as the third item.
            object[] boardInfo = { gameState, movesBack, true };
            ServerMessage serverMessage = new ServerMessage(MessageType.SEND_SAVED_STATE, boardInfo, ClientHandler.instance.accountID, NetworkMatchController.currentMatchInfo.currentOperationId, NetworkMatchController.currentMatchInfo.matchID);
            MatchUserOperations.SendGameMessage(NetworkMatchController.currentMatchInfo.gameID, serverMessage);
        }
    }


    public void SaveGameStateForBytes(string stateName, int moves)
    {
        if (stateName != "")
        {
            object[] boardInfo = { stateName, moves, false };
            ServerMessage serverMessage = new ServerMessage(MessageType.SEND_SAVED_STATE, boardInfo, ClientHandler.instance.accountID, NetworkMatchController.currentMatchInfo.currentOperationId, NetworkMatchController.currentMatchInfo.matchID);
            MatchUserOperations.SendGameMessage(NetworkMatchController.currentMatchInfo.gameID, serverMessage);
        }
    }

    /// <summary>
    /// info[0] is the board string and is always kept. When info[1] is true, info[2] names the file
    /// to write. The casts and indexes throw if the array has another shape or fewer items.
    /// </summary>
    public void SetState(object[] info)
    {
        boardState = (string)info[0];
        if ((bool)info[1])
        {
            string stateName = (string)info[2];
            if (!Directory.Exists(gameStatesFolder)) { Directory.CreateDirectory(gameStatesFolder); }

            // An existing file is never overwritten; the user is asked to choose another name
            // instead.
            if (!File.Exists(gameStatesFolder + stateName + fileExtension))
            {
                File.WriteAllText(gameStatesFolder + stateName + fileExtension, boardState);
                string message = "Game State saved successfully!";
                List<ServerModalEntry> entireMessage = new List<ServerModalEntry>() { new ServerModalEntry(ServerModalEntryType.LONG_TEXT, message) };
                RainierManager.ServerMessageQueue.Enqueue(new ServerModalMessage("Server Response", entireMessage));
            }
            else
            {
                string message = "Game State name already exists! Please change name and try again.";
                List<ServerModalEntry> entireMessage = new List<ServerModalEntry>() { new ServerModalEntry(ServerModalEntryType.LONG_TEXT, message) };
                RainierManager.ServerMessageQueue.Enqueue(new ServerModalMessage("Server Response", entireMessage));
            }
        }
    }

    private void LoadIntoState(string location)
    {
        // Returns early without a main menu, since both the deck selection and ranked play go
        // through it.
        if (ManagerSingleton<RainierManager>.instance._mainMenuController == null) { return; }
        // Selects the first Standard deck and hands ForceMatchmaking as the callback, which starts
        // ranked play. The coroutine started next then waits for the resulting match.
        ManagerSingleton<RainierManager>.instance._mainMenuController.deckSelectController.SetFirstActiveDeck(GameMode.Standard, ForceMatchmaking); 
        AnywhereCoroutine.Instance.unmanaged.StartCoroutine(DelayedStartSavedState());
    }

    public void ForceMatchmaking(DeckInfo deckinfo)
    {
        if (ManagerSingleton<RainierManager>.instance._mainMenuController == null) { return; }

        ManagerSingleton<RainierManager>.instance._mainMenuController.rankedController.Play();
        ManagerSingleton<CommandLineOptionsProvider>.instance.FindMatchComplete();
    }

    public IEnumerator DelayedStartSavedState()
    {
        // Polls once per frame until both the match manager and the match info exist. It then
        // loads from the game state folder using the name already in gameState.
        while (MatchManager.instance == null || NetworkMatchController.currentMatchInfo == null) { yield return null; }
        ManagerSingleton<CommandLineOptionsProvider>.instance.StartSavedStateComplete();
        LoadState("gameStateFolder");
    }

    /// <summary>
    /// Loads an explicit file and skips the gameState name and turn check that LoadState uses. The
    /// content is always labelled as coming from the game state folder. A missing or empty file
    /// produces a local modal instead of a message.
    /// </summary>
    public static void TriggerLoadState(string pathToFile, string file)
    {
        if (MatchManager.instance)
        {
            MatchManager.instance.actionTimer.StopTimer();
        }

        string[] info = null;
        string currentBoardState = "";
        string path = Path.Combine(pathToFile, file);
        if (File.Exists(path)) { currentBoardState = File.ReadAllText(path); }
        if (currentBoardState != "") { info = new string[] { "gameStateFolder", currentBoardState }; }

        if (info != null)
        {
            ServerMessage serverMessage = new ServerMessage(MessageType.LOAD_SAVED_STATE, info, ClientHandler.instance.accountID, NetworkMatchController.currentMatchInfo.currentOperationId, NetworkMatchController.currentMatchInfo.matchID);
            MatchUserOperations.SendGameMessage(NetworkMatchController.currentMatchInfo.gameID, serverMessage);
        }
        else
        {
            string message = "File could not be found. Please change name and try again!";
            List<ServerModalEntry> entireMessage = new List<ServerModalEntry>() { new ServerModalEntry(ServerModalEntryType.LONG_TEXT, message) };
            RainierManager.ServerMessageQueue.Enqueue(new ServerModalMessage("Local Response", entireMessage));
        }
    }

    private void LoadState(string location)
    {
        if (MatchManager.instance)
        {
            MatchManager.instance.actionTimer.StopTimer();
        }

        // Only loads on the local player's turn with a name set; otherwise it returns quietly,
        // with no message and no modal.
        if (gameState != "" && NetworkMatchController.currentMatchInfo.myPlayerInfo.isMyTurn)
        {
            string[] info = null;
            // For "s3" the name itself is sent to the server and no file is read.
            if (location == "s3") { info = new string[] { location, gameState }; }
            else
            {
                string currentBoardState = "";
                if (location == "gameStateFolder")
                {
                    string path = Path.Combine(gameStatesFolder, gameState);
                    // ChangeExtension replaces any extension the name has, so both "opening" and
                    // "opening.txt" try opening.json first, then fall back to opening.txt.
                    path = Path.ChangeExtension(path, fileExtension);
                    if (File.Exists(path)) { currentBoardState = File.ReadAllText(path); }
                    else
                    {
                        path = Path.ChangeExtension(path, deprecatedFileExtension);
                        if (File.Exists(path)) { currentBoardState = File.ReadAllText(path); }
                    }
                }
                else if (location == "savedOperationFolder")
                {
                    // Unlike the game state branch, this path is plain concatenation and has no
                    // .txt fallback.
                    string path = savedOperationsFolder + gameState + fileExtension;
                    if (File.Exists(path)) { currentBoardState = File.ReadAllText(path); }
                }
                // An empty file is treated the same as a missing one and ends in the not-found
                // modal.
                if (currentBoardState != "") { info = new string[] { location, currentBoardState }; }
            }


            if (info != null)
            {
                ServerMessage serverMessage = new ServerMessage(MessageType.LOAD_SAVED_STATE, info, ClientHandler.instance.accountID, NetworkMatchController.currentMatchInfo.currentOperationId, NetworkMatchController.currentMatchInfo.matchID);
                MatchUserOperations.SendGameMessage(NetworkMatchController.currentMatchInfo.gameID, serverMessage);
            }
            else
            {
                string message = "File could not be found. Please change name and try again!";
                List<ServerModalEntry> entireMessage = new List<ServerModalEntry>() { new ServerModalEntry(ServerModalEntryType.LONG_TEXT, message) };
                RainierManager.ServerMessageQueue.Enqueue(new ServerModalMessage("Local Response", entireMessage));
            }

        }
    }

    /// <summary>
    /// Treats gameState as an attachment id and sends the downloaded content as a game state folder
    /// load. Unlike LoadState, it has no turn check and does not stop the action timer.
    /// </summary>
    private IEnumerator LoadStateFromJira()
    {
        yield return RetrieveGameStateFromID(gameState);

        if (stateJson != null)
        {
            string[] info = new string[] { "gameStateFolder", stateJson };
            ServerMessage serverMessage = new ServerMessage(MessageType.LOAD_SAVED_STATE, info, ClientHandler.instance.accountID, NetworkMatchController.currentMatchInfo.currentOperationId, NetworkMatchController.currentMatchInfo.matchID);
            MatchUserOperations.SendGameMessage(NetworkMatchController.currentMatchInfo.gameID, serverMessage);
        }
        else
        {
            string message = "Jira file could not be found. Please check ID and try again!";
            List<ServerModalEntry> entireMessage = new List<ServerModalEntry>() { new ServerModalEntry(ServerModalEntryType.LONG_TEXT, message) };
            RainierManager.ServerMessageQueue.Enqueue(new ServerModalMessage("Jira Response", entireMessage));
        }
    }

    private string stateJson;
    private JObject attachmentInfo;
    /// <summary>
    /// Makes two requests in a row: the attachment metadata, then the file at its "content" link.
    /// Results pass between coroutines through the stateJson and attachmentInfo fields. Both are
    /// cleared first so a failed run leaves null rather than an earlier result.
    /// </summary>
    private IEnumerator RetrieveGameStateFromID(string id)
    {
        stateJson = null;
        attachmentInfo = null;
        yield return GetAttachmentInfo(id);

        var contentGet = attachmentInfo?["content"].ToString();
        if (contentGet != null)
        {
            // HTTP Basic authentication: user and access are joined with a colon, encoded as UTF-8
            // and then Base64.
            string toEncode = user + ":" + access;
            string encoded = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(toEncode));
            UnityWebRequest fileRequest = UnityWebRequest.Get(contentGet);
            fileRequest.SetRequestHeader("X-Atlassian-Token", "no-check");
            fileRequest.SetRequestHeader("Authorization", "Basic " + encoded);
            yield return fileRequest.SendWebRequest();
            // On any network or HTTP error stateJson stays null, and the caller reports that as
            // not found.
            if (fileRequest.error == null)
            {
                stateJson = fileRequest.downloadHandler.text;
            }
            fileRequest.Dispose();
        }
    }

    private IEnumerator GetAttachmentInfo(string id)
    {
        string toEncode = user + ":" + access;
        string encoded = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(toEncode));
        // The attachment id is appended to the REST path unescaped, so it must already be a valid
        // path segment.
        UnityWebRequest attachFilesRequest = UnityWebRequest.Get(url + "/rest/api/2/attachment/" + id);
        attachFilesRequest.SetRequestHeader("X-Atlassian-Token", "no-check");
        attachFilesRequest.SetRequestHeader("Authorization", "Basic " + encoded);
        yield return attachFilesRequest.SendWebRequest();
        if (attachFilesRequest.error == null)
        {
            // JObject.Parse throws if the body is not a JSON object, and the request is then never
            // disposed.
            attachmentInfo = JObject.Parse(attachFilesRequest.downloadHandler.text);
        }
        attachFilesRequest.Dispose();
    }
    #endregion
}
