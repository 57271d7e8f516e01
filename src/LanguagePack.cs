using System;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// Every text the game shows in one language, filled from a language XML file
/// (Resources/Language/English or Korean) by LoadXml.
/// </summary>
public class LanguagePack {
    public Dictionary<string, string> menuPanalDic = new Dictionary<string, string>();
    public Dictionary<string, string> commonDic = new Dictionary<string, string>();
    public Dictionary<string, string> confirmPanalDic = new Dictionary<string, string>();
    public Dictionary<string, string> cautionPanalDic = new Dictionary<string, string>();
    public Dictionary<string, string> purchasePanalDic = new Dictionary<string, string>();
    public Dictionary<string, string> resetConfirmPanalDic = new Dictionary<string, string>();
    public Dictionary<string, string> speechBubbleDic = new Dictionary<string, string>();
    public Dictionary<string, string> messagesDic = new Dictionary<string, string>();
    public Dictionary<string, string> tutorialStateDic = new Dictionary<string, string>();
    public Dictionary<string, string> characterStateInfoDic = new Dictionary<string, string>();
    public Dictionary<string, string> buffKindDic = new Dictionary<string, string>();
    public Dictionary<ITEM_INDEX, string> itemDic = new Dictionary<ITEM_INDEX, string>();
    public List<string> introConversationList = new List<string>();
    public List<LogEventPack> logEventPackList = new List<LogEventPack>();

    /// <summary>
    /// Replaces all content with the pack in xmlText: one section per dictionary of
    /// &lt;e k="key"&gt;text&lt;/e&gt; entries (item keys are ITEM_INDEX names), an &lt;intro&gt;
    /// list and one &lt;log type="LOG_EVENT_TYPE" title=".."&gt; per journal event.
    /// </summary>
    public void LoadXml(string xmlText) {
        XElement root = XDocument.Parse(xmlText).Root;

        menuPanalDic = ReadDic(Section(root, "menu"));
        commonDic = ReadDic(Section(root, "common"));
        confirmPanalDic = ReadDic(Section(root, "confirm"));
        cautionPanalDic = ReadDic(Section(root, "caution"));
        purchasePanalDic = ReadDic(Section(root, "purchase"));
        resetConfirmPanalDic = ReadDic(Section(root, "reset"));
        speechBubbleDic = ReadDic(Section(root, "speech"));
        messagesDic = ReadDic(Section(root, "messages"));
        tutorialStateDic = ReadDic(Section(root, "tutorial"));
        characterStateInfoDic = ReadDic(Section(root, "stateInfo"));
        buffKindDic = ReadDic(Section(root, "buff"));

        itemDic = new Dictionary<ITEM_INDEX, string>();
        foreach (KeyValuePair<string, string> kv in ReadDic(Section(root, "item"))) {
            itemDic[(ITEM_INDEX)Enum.Parse(typeof(ITEM_INDEX), kv.Key)] = kv.Value;
        }

        introConversationList = new List<string>();
        foreach (XElement e in Section(root, "intro").Elements("e")) {
            introConversationList.Add(e.Value);
        }

        logEventPackList = new List<LogEventPack>();
        foreach (XElement log in root.Elements("log")) {
            LogEventPack pack = new LogEventPack();
            LOG_EVENT_TYPE type = (LOG_EVENT_TYPE)Enum.Parse(typeof(LOG_EVENT_TYPE), (string)log.Attribute("type"));
            pack.logData = new LogData(type, 0);
            pack.title = (string)log.Attribute("title");
            pack.logEventTextDic = ReadDic(log);
            logEventPackList.Add(pack);
        }
    }

    /// <summary>
    /// The item's own name (itemDic) for an equipment name such as "tier1_sword"; the repair and
    /// upgrade messages put it in front of their text.
    /// </summary>
    public string GetGeneralizationText(string equipmentName) {
        return itemDic[(ITEM_INDEX)Enum.Parse(typeof(ITEM_INDEX), equipmentName.ToUpper())];
    }

    XElement Section(XElement root, string name) {
        XElement section = root.Element(name);
        if (section == null) {
            throw new FormatException("Language pack has no <" + name + "> section.");
        }
        return section;
    }

    Dictionary<string, string> ReadDic(XElement section) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        foreach (XElement e in section.Elements("e")) {
            dic[(string)e.Attribute("k")] = e.Value;
        }
        return dic;
    }
}
