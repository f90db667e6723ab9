/*
 * Reads a monitor's MCCS capability string through WinApi and turns its vcp block into the master
 * and sub feature lists on a MonitorInfo. FillCapabilityBasedFeatures drives the work:
 * GetVcpString cuts out the vcp block, and FillBraces maps each code that owns a bracketed group
 * to that group's text, once on the block and again inside each group. MakeVCPData, with
 * CreateSecondVcp and CreateFirstVcp, then builds a tree of code to child code to grandchild list.
 * FillFeatureSubFeature resolves each code in that tree through the VCPCodeHandler singleton. The
 * tree is held in _vcpSubVcpV2 and the last master built in _vcpFeatures, so sub features attach
 * to the master filled just before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interops;
using IXVEVO.ExternalDisplayControl.Model;
using System.Text.RegularExpressions;
using IXVEVO.ExternalDisplayControl.VCPManager;
using System.Diagnostics.Tracing;
using IXVEVO.ExternalDisplayControl.Utilities;
using IXVEVO.ExternalControl.Log;

namespace IXVEVO.ExternalDisplayControl.CapabilityString
{
    public class CapabilityParser
    {
        public readonly ILogger _logger;
        /*
        *   It is the block "VCp(…)" in the capability string that holds VCP info. 
        *   "VCP(…)" will be of type 1. where “()” holds just VCP-Code 
        *   Or type 2. where “()” holds VCP-Code along with some more parameters and (type 1+ type 2). 
        *   (The 1st level “()” in “VCP(…)” can hold a mix of Type-1-2)
        *   Version 3 : Both Legacy & Version2
        *   VCP(
        *   Type-1-(10 12 14 16 ..)                                 => {Dictionary<10, null>, <12 ,null>}
        *       
        *   Type-2-(04(xxxx) 71(yyyy))                              => {Dictionary<04, List<xxxx>>, <71, List<yyyy>}
        *   Type-1-2 mix for ex.
        *   (
        *       (10 12 14 16 ..)                                    => {Dictionary<10, null>, <12 ,null>}
        *       (04(xxxx) 71(yyyy))                                 => {Dictionary<04, List<xxxx>>, <71, List<yyyy>}
        *   )
        *   )
        *   Or type 1 where “()” is absent  within “vcp block”
        *   VCP(10 12 14 16 ..)                                     => {Dictionary<10, null>, <12 ,null>}

        *   This code also handles all the exceptional (hpoc.py) monitor cases like
        *   Multiple VCP(... These will be handled and a consolidated win32 MonitorInfo is generated eventually
        *                 
        *   Dictionary <
        *       key   => 10,                                        (type 1)
        *       value =>                                            (null)
        * 
        *       key   => 04,                                        (type 2)
        *       value => xxxx                                       ("xxxx")
        *       
        *       key   => 04,                                        (type 1-2 mix)
        *       value => (xxxx)                                     (null)
        *   >
        */
        private Dictionary<string, Dictionary<string, List<string>>> _vcpSubVcpV2;
        /// <summary>
        /// Holds the master feature built by the most recent FillVCPFeatureFeature call.
        /// FillSubVCPFeature reads its MasterFeature to resolve sub codes and appends to its
        /// SubFeatures. It is replaced for every master code, so it must be set before that code's
        /// sub codes are filled.
        /// </summary>
        private VCPMasterFeature _vcpFeatures;
        public CapabilityParser(ILogger _logger)
        {
            this._logger = _logger;
        }

        /// <summary>
        /// this method is to get Capabilities of a Particular Monitor
        /// </summary>
        /// <param name="monitorHandle"></param>
        /// <returns></returns>
        internal string GetMonitorCapabilities(IntPtr monitorHandle)
        {
            _logger.WriteLog(EventLevel.Verbose, "CapabilityParser : GetMonitorCapabilities - Start");
            // Stays 0 if the length query fails, which gives the builder a capacity of 0 for the
            // reply call.
            uint capabilitiesStringLen = 0;
            // GetCapabilitiesStringLength
            if (!WinApi.GetCapabilitiesStringLength(monitorHandle, ref capabilitiesStringLen))
            {
                var errorName = WinApi.GetLastError();
                _logger.WriteLog(EventLevel.Error, $"CapabilityParser : GetMonitorCapabilities - GetCapabilitiesStringLength Error -{errorName}");
            }
            // Request and Read Capabilities.
            StringBuilder sbCapabilitiesString = new StringBuilder(Convert.ToInt32(capabilitiesStringLen));
            // A failure of either WinApi call is only logged. The method goes on and returns
            // whatever the builder holds, which is empty when nothing was read.
            if (!WinApi.CapabilitiesRequestAndCapabilitiesReply(monitorHandle, sbCapabilitiesString, capabilitiesStringLen))
            {
                var errorName = WinApi.GetLastError();
                _logger.WriteLog(EventLevel.Error, $"CapabilityParser : GetMonitorCapabilities - CapabilitiesRequestAndCapabilitiesReply Error -{errorName}");

            }
            string capabilities = sbCapabilitiesString.ToString();
            _logger.WriteLog(EventLevel.Verbose, "CapabilityParser : GetMonitorCapabilities - End");
            return capabilities;
        }

        /// <summary>
        /// Decides whether the vcp block of the capability uses nested (version 2) or legacy codes
        /// </summary>
        /// <param name="monitorInfo"></param>
        internal void ParseCapability(MonitorInfo monitorInfo)
        {
            // Classifies the vcp block with one regex. A match means at least one code contains a
            // sub code that has its own bracketed list, and the monitor is marked version 2. No
            // match, including an empty block, marks it legacy; the two flags are always set
            // opposite to each other.
            _logger.WriteLog(EventLevel.Verbose, "CapabilityParser : ParseCapability - Start");
            _logger.WriteLog(EventLevel.Informational, "Received Capability Monitor:" + monitorInfo.SerialNumber + ", Capability:" + monitorInfo.CapabilityString);

            var vcp = GetVcpString(monitorInfo.CapabilityString);
            // Matches two hex digits, '(', one or more 'hex(hex)' groups, optional trailing hex
            // digits and ')'. With whitespace removed, 'F8(00(0102)03)' matches, while '14(0506)'
            // does not, because it has no inner brackets.
            string nestedPattern = @"([A-Fa-f0-9]{2}\(([A-Fa-f0-9]+\([A-Fa-f0-9]+\))+[A-Fa-f0-9]*\))";
            MatchCollection matches = Regex.Matches(vcp, nestedPattern);
            if (matches != null && matches.Count > 0)
            {
                monitorInfo.IsLegacy = false;
                monitorInfo.IsVCPVersion2 = true;
            }
            else
            {
                monitorInfo.IsLegacy = true;
                monitorInfo.IsVCPVersion2 = false;
            }
            _logger.WriteLog(EventLevel.Verbose, "CapabilityParser : ParseCapability - End");
        }

        /// <summary>
        /// this method is to fill <VCPMasterFeature> List and <VCPSubFeature> List in every <MonitorInfo> 
        /// by referring Capability
        /// </summary>
        public void FillCapabilityBasedFeatures(MonitorInfo monitor)
        {
            // Rebuilds both feature lists from scratch, so an earlier result on the monitor is
            // discarded even when parsing fails. Any exception, including the deliberate one
            // thrown when no vcp data results, is logged and swallowed. The lists are then left
            // empty or only partly filled.
            try
            {
                _logger.WriteLog(EventLevel.Verbose, "CapabilityParser : FillCapabilityBasedFeatures - Start");
                _logger.WriteLog(EventLevel.Informational, "Received Capability Monitor:" + monitor.SerialNumber + ", Capability:" + monitor.CapabilityString);

                monitor.VCPMasterFeatures = new List<VCPMasterFeature>();
                monitor.VCPSubFeatures = new List<VCPSubFeature>();

                var vcp = GetVcpString(monitor.CapabilityString);
                // Top level of the block: each code that owns a bracketed group, mapped to the
                // group's whole text. For example, 'F8(00(0102)03)' gives F8 to 'F8(00(0102)03)'.
                var firstPairs = FillBraces(vcp);

                Dictionary<string, Dictionary<string, string>> secondPairs = new Dictionary<string, Dictionary<string, string>>();

                foreach (var key in firstPairs.Keys)
                {
                    var val = firstPairs[key];
                    // Strips the two-digit code and the opening bracket (3 leading characters) and
                    // the closing bracket (1 trailing character, hence length minus 4), then maps
                    // the inner text again. 'F8(00(0102)03)' yields '00(0102)03' and then 00 to
                    // '00(0102)'. A group with no inner brackets gives an empty map.
                    secondPairs.Add(key, FillBraces(val.Substring(3, val.Length - 4)));
                }

                //As all monitors manufactured by IXVEVO are compatible with version 2. Just make version 2
                monitor.IsHPManufactured = true;
                // Both flags are set unconditionally here, so the branch below always runs and
                // every monitor is parsed with the nested layout, which also takes codes that have
                // no group.
                monitor.IsVCPVersion2 = true;

                if (monitor.IsHPManufactured)
                {
                    _vcpSubVcpV2 = MakeVCPData(vcp, firstPairs, secondPairs);
                    // An empty tree is turned into an exception so that control goes straight to
                    // the catch and no features are filled.
                    if (_vcpSubVcpV2 == null || _vcpSubVcpV2.Count == 0)
                    {
                        _logger.WriteLog(EventLevel.Warning, "MakeV2VcpData returns null!! ");
                        throw new Exception();
                    }
                    // Fill Feature and Features
                    FillFeatureSubFeature(monitor);
                }
            }
            catch (Exception e)
            {
                _logger.LogException(e);
            }
        }

        /// <summary>
        /// Parse Vcp String
        /// </summary>
        /// <param name="capabilityString"></param>
        private string GetVcpString(string capabilityString)
        {
            try
            {
                _logger.WriteLog(EventLevel.Verbose, "CapabilityParser : GetVcpString - Start");

                // Whitespace is removed first so that codes and brackets sit next to each other,
                // and every later index and two-character step works on a compact string.
                var cString = Regex.Replace(capabilityString, @"\s", string.Empty);
                // ProtoTypes for ordering:
                int prototypeType = cString.IndexOf("type", StringComparison.Ordinal);
                int prototypeProt = cString.IndexOf("prot", StringComparison.Ordinal);
                int prototypeCmds = cString.IndexOf("cmds", StringComparison.Ordinal);
                int prototypeVcp = cString.IndexOf("vcp", StringComparison.Ordinal);
                int prototypeModel = cString.IndexOf("model", StringComparison.Ordinal);
                int prototypeMccsVersion = cString.IndexOf("mccs_ver", StringComparison.Ordinal);
                int prototypeWindows = cString.IndexOf("window", StringComparison.Ordinal);
                int prototypeVcpName = cString.IndexOf("vcpname", StringComparison.Ordinal);
                int prototypeMswhql = cString.IndexOf("mswhql", StringComparison.Ordinal);

                var prototypes = new Dictionary<string, int>
                {
                    {"type", prototypeType},
                    {"prot", prototypeProt},
                    {"cmds", prototypeCmds},
                    {"vcp", prototypeVcp},
                    {"model", prototypeModel},
                    {"mccs_ver", prototypeMccsVersion},
                    {"window", prototypeWindows},
                    {"vcpname", prototypeVcpName},
                    {"mswhql", prototypeMswhql}
                };

                // Each keyword's first position is -1 when the keyword is absent. Sorting by
                // position puts absent keywords first and the found ones in the order they appear,
                // so the entry after 'vcp' is the keyword that follows the vcp block.
                var ordered = prototypes.OrderBy(x => x.Value);

                // Set once the loop reaches the vcp entry; the next entry seen is taken as the
                // block's end marker. prototypeIndex counts entries up to and including vcp, so it
                // ends on the last index only when vcp sorts last.
                bool isVcpPresent = false;
                var nextPrototypeAfterVCP = string.Empty;
                var prototypeIndex = -1;
                foreach (var item in ordered)
            {
                if (isVcpPresent)
                {
                    nextPrototypeAfterVCP = item.Key;
                    break;
                }

                if (item.Key.Equals("vcp"))
                {
                    isVcpPresent = true;
                }

                prototypeIndex++;
            }

            if (isVcpPresent)
            {
                if (!string.IsNullOrEmpty(nextPrototypeAfterVCP))
                {
                    // Passes 'vcp(' and a ')' joined to the next keyword as the bounds to
                    // StringOperator.Between. For '...vcp(1014(0506))model(X)', the end bound is
                    // ')model', which begins at the block's own closing bracket.
                    var vcp = StringOperator.Between(cString, "vcp(", ")" + nextPrototypeAfterVCP);
                    return Regex.Replace(vcp, @"\s", string.Empty);
                }
                else
                {
                    // vcp ich last prototype in the sequence
                    int startIndex = cString.IndexOf("vcp(", StringComparison.Ordinal) + 4;
                    // When vcp is the last keyword, the text after 'vcp(' is taken with the whole
                    // string's final character dropped. Otherwise control falls through to the
                    // empty result.
                    if (prototypeIndex == ordered.Count() - 1)
                        return Regex.Replace(cString.Remove(cString.Length - 1).Substring(startIndex), @"\s", string.Empty);
                }
            }
            }
            catch (Exception e)
            {
                _logger.LogException(e);
            }
            _logger.WriteLog(EventLevel.Verbose, "CapabilityParser : GetVcpString - End");
            // Returned on any exception and on the paths above that produce no block.
            // FillCapabilityBasedFeatures then logs and fills nothing, and ParseCapability marks
            // the monitor legacy.
            return string.Empty;

           
        }

        /// <summary>
        /// This to prepare tree of vcp key and its corresponding subvcp if any
        /// </summary>
        /// <param name="vcp"></param>
        private Dictionary<string, string> FillBraces(string vcp)
        {
            // Maps each two-character code directly in front of a '(' to the full text of its
            // group, code included. A '(' at index 0 or 1, or right after another bracket, only
            // groups codes and is skipped. Only the outermost group of each code is recorded, and
            // the first occurrence of a code wins. '1014(0506)60(0F11)' gives 14 to '14(0506)' and
            // 60 to '60(0F11)'; a group that never balances is not added.
            Dictionary<string, string> firstPair = new Dictionary<string, string>();
            try
            {
                for (int i = 0; i < vcp.Length; i++)
                {
                    int open = 0;
                    int close = 0;
                    bool isConcat = false;

                    //A brace with no code before it only groups codes
                    if (vcp[i] == '(' && i >= 2 && vcp[i - 1] != '(' && vcp[i - 1] != ')')
                    {
                        var first = vcp[i - 2];
                        var second = vcp[i - 1];
                        StringBuilder sb = new StringBuilder();
                        sb.Append(first);
                        sb.Append(second);

                        // Scans from the '(' and counts opening and closing brackets; the group
                        // ends when the two counts match. The outer index moves with j, so the
                        // outer loop resumes after the group and its nested brackets are never
                        // taken as new keys.
                        for (int j = i; j < vcp.Length; j++)
                        {
                            i++;
                            if (vcp[j] != ')')
                            {
                                if (vcp[j] == '(')
                                {
                                    open++;
                                    isConcat = true;
                                }
                                sb.Append(vcp[j]);
                            }
                            else
                            {
                                close++;
                                sb.Append(vcp[j]);
                            }

                            // The counts match only once the bracket that closes the first '(' has
                            // been appended.
                            if (open == close && isConcat)
                            {
                                string key = sb[0].ToString() + sb[1].ToString();
                                if (firstPair.ContainsKey(key))
                                    break;

                                firstPair.Add(key, sb.ToString());
                                break;
                            }

                        }
                    }
                }

                return firstPair;
            }
            catch(Exception e)
            {
                _logger.LogException(e);
                // On an exception, the pairs found so far are returned.
                return firstPair;
            }            
        }
        /// <summary>
        /// A common function to make every vcp data and its child vcp if present
        /// </summary>
        /// <param name="vcp"></param>
        /// <param name="firstPairs"></param>
        /// <param name="secondPairs"></param>
        /// <returns></returns>
        private Dictionary<string, Dictionary<string, List<string>>> MakeVCPData(string vcp, Dictionary<string, string> firstPairs, Dictionary<string, Dictionary<string, string>> secondPairs)
        {
            // Walks the block two characters at a time and builds the code-to-children map. A code
            // not followed by '(' maps to null. A code whose group has no inner brackets maps to
            // its child codes, each mapped to null, and a code whose group has inner brackets maps
            // to what CreateSecondVcp returns. Grouping brackets are stepped over one at a time,
            // and duplicate codes keep their first entry. '1014(0506)' gives 10 to null and 14 to
            // {05: null, 06: null}.
            _logger.WriteLog(EventLevel.Informational, "Inside MakeV2VcpData");
            try
            {
                var dicVCP = new Dictionary<string, Dictionary<string, List<string>>>();
                for (int i = 0; i < vcp.Length - 1; i++)
                {
                    //Checking here to prevent IndexOutOfRangeException: Index was outside the bounds of the array
                    if ((i + 1) > vcp.Length)
                        break;

                    //Step over the braces that only group codes
                    if (vcp[i] == '(' || vcp[i] == ')')
                        continue;

                    var data = vcp[i].ToString() + vcp[i + 1].ToString();
                    //Handle where braces are not mantained!
                    if(!string.IsNullOrEmpty(data) && i + 1 < vcp.Length)
                    {
                        char nextCharacter = '\0';
                        try
                        {
                            // '\0' marks a pair at the very end of the block, which then takes the
                            // no-group case below.
                            nextCharacter = i + 2 < vcp.Length ? vcp[i + 2] : '\0';
                        }
                        catch (Exception e)
                        {
                            _logger.LogException(e);
                        }
                        if(nextCharacter == '(')
                        {
                            if (firstPairs.ContainsKey(data))
                            {
                                Dictionary<string, List<string>> childVCP = new Dictionary<string, List<string>>();
                                if (secondPairs.ContainsKey(data))
                                {
                                    if (secondPairs[data].Count == 0)
                                    {
                                        //without paranthesis in Second key
                                        string e = firstPairs[data];
                                        string value = e.Substring(3, e.Length - 4);
                                        // Skips the whole group: adding the group length minus 1,
                                        // plus the loop's own increment, lands on the first
                                        // character after the closing bracket. For '14(0506)' at
                                        // index 2, i becomes 9 and then 10.
                                        i = i + e.Length - 1;

                                        var batch = CreateFirstVcp(value);
                                        if (batch != null && batch.Count > 0)
                                        {
                                            foreach (var item in batch)
                                            {
                                                if (!childVCP.ContainsKey(item))
                                                    childVCP.Add(item, null);
                                            }
                                        }
                                        if (!dicVCP.ContainsKey(data))
                                            dicVCP.Add(data, childVCP);
                                    }
                                    // True only when the branch above was not taken, since both
                                    // test the same count.
                                    if (secondPairs[data].Count != 0)
                                    {
                                        //With paranthesis in Second key                                    
                                        string e = firstPairs[data];
                                        string value = e.Substring(3, e.Length - 4);
                                        i = i + e.Length - 1;

                                        var dicChild = CreateSecondVcp(value, data, secondPairs[data]);

                                        // A nested group that yields no children leaves the code
                                        // out of the tree entirely.
                                        if (dicChild != null && dicChild.Count > 0)
                                        {
                                            if (!dicVCP.ContainsKey(data))
                                                dicVCP.Add(data, dicChild);
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Consumes the second character of the pair so the next pass starts on
                            // the next code.
                            i++;
                            if (i >= vcp.Length)
                                break;

                            //Some vcp codes missing primary first braces so that could be handled here
                            if (!data.Contains('(') && !data.Contains(')') && !dicVCP.ContainsKey(data))
                            {
                                // A code with no group is recorded with a null child map, which
                                // FillFeatureSubFeature treats as a plain master code.
                                dicVCP.Add(data, null);                                
                            }
                        }
                    }
                }
                return dicVCP;
            }
            catch(Exception e)
            {
                _logger.LogException(e);
                // On failure, the tree from this instance's previous parse is returned, or null if
                // there was none.
                return _vcpSubVcpV2;
            }
        }


        /// <summary>
        /// Builds the child map of a code whose group contains nested brackets, from the group's
        /// inner text and the inner code-to-group map from FillBraces. Each two-character sub code
        /// followed by '(' maps to the list of its grandchild codes; any other sub code maps to
        /// null. '00(0102)03' with 00 to '00(0102)' gives {00: [01, 02], 03: null}. A sub code
        /// missing from the map throws KeyNotFoundException, which is caught and returns what was
        /// built so far.
        /// </summary>
        private Dictionary<string, List<string>> CreateSecondVcp(string insideVcp, string data, Dictionary<string, string> secondPairs)
        {
            Dictionary<string, List<string>> dicChild = new Dictionary<string, List<string>>();
            try
            {
                for (int j = 0; j < insideVcp.Length - 1; j++)
                {
                    //Checking here to prevent IndexOutOfRangeException: Index was outside the bounds of the array
                    if ((j + 1) > insideVcp.Length)
                        break;

                    if (insideVcp[j] != ' ')
                    {
                        string secondVCPKey = insideVcp[j].ToString() + insideVcp[j + 1].ToString();

                        if ((j + 2) <= insideVcp.Length)
                        {
                            //Checking here to prevent IndexOutOfRangeException: Index was outside the bounds of the array
                            if ((j + 2 != insideVcp.Length) && insideVcp[j + 2] == '(')
                            {
                                //With paranthesis in second key
                                string e = secondPairs[secondVCPKey];
                                string value = e.Substring(3, e.Length - 4);
                                // Jumps past the sub code's group the same way MakeVCPData does:
                                // for '00(0102)' at index 0, j becomes 7 and then 8.
                                j = j + e.Length - 1;

                                List<string> secondKeyChildrens = CreateFirstVcp(value);

                                // A sub group with no grandchild codes is not recorded.
                                if (secondKeyChildrens != null && secondKeyChildrens.Count > 0)
                                {
                                    if (!dicChild.ContainsKey(secondVCPKey))
                                        dicChild.Add(secondVCPKey, secondKeyChildrens);
                                }
                            }
                            else
                            {
                                //Some vcp codes present 2nd braces but not available 1st braces. so that could be handled here
                                j++;
                                if (j >= insideVcp.Length)
                                    break;

                                //Some vcp codes missing both first and 2nd braces might also available so that could be handled here
                                if (!secondVCPKey.Contains('(') && !secondVCPKey.Contains(')') && !dicChild.ContainsKey(secondVCPKey))
                                {
                                    // A sub code without its own group is a plain value or sub
                                    // code, marked by a null list.
                                    dicChild.Add(secondVCPKey, null);
                                }
                            }
                        }
                    }
                }

                return dicChild;
            }
            catch (Exception e)
            {
                _logger.LogException(e);
                return dicChild;
            }
        }

        /// <summary>
        /// Splits a flat group's inner text into two-character codes, stepping two characters at a
        /// time and dropping any pair that holds a bracket. '0506' gives [05, 06]. With an odd
        /// length, the final single character is never read, because the loop stops one short of
        /// the end.
        /// </summary>
        private List<string> CreateFirstVcp(string insideVcp)
        {
            List<string> firstKey = new List<string>();
            try
            {
                for (int j = 0; j < insideVcp.Length - 1; j++)
                {
                    //Checking here to prevent IndexOutOfRangeException: Index was outside the bounds of the array
                    if ((j + 1) > insideVcp.Length)
                        break;

                    if (insideVcp[j] != ' ')
                    {
                        string firstVCPKey = insideVcp[j].ToString() + insideVcp[j + 1].ToString();
                        // Consumes the pair's second character so the next pass starts on the next
                        // code.
                        j++;
                        if (j >= insideVcp.Length)
                            break;
                        if (!firstVCPKey.Contains('(') && !firstVCPKey.Contains(')'))
                        {
                            firstKey.Add(firstVCPKey);
                        }
                    }
                }
                return firstKey;
            }
            catch (Exception e)
            {
                _logger.LogException(e);
                return firstKey;
            }
        }
        

        /// <summary>
        /// This specific part will fill member variables in MonitorInfo lik vcpfeatures and subvcpfeatures
        /// </summary>
        /// <param name="monitor"></param>
        private void FillFeatureSubFeature(MonitorInfo monitor)
        {
            // Walks the tree in _vcpSubVcpV2 and fills the monitor's lists, which are recreated
            // here. A code with a null child map becomes a master feature on its own. When every
            // child of a code is null, the code is a master and its children are its sub function
            // values, except for F8, whose children each pair with F8 to form their own masters. A
            // child that has a grandchild list pairs with its parent to form a master, and the
            // grandchildren become that master's sub features.
            _logger.WriteLog(EventLevel.Informational, "Inside FillV2FeatureSubFeature");
            monitor.VCPMasterFeatures = new List<VCPMasterFeature>();
            monitor.VCPSubFeatures = new List<VCPSubFeature>();

            foreach (var key in _vcpSubVcpV2.Keys)
            {
                if(!string.IsNullOrEmpty(key))
                {
                    var mainSubVcp = _vcpSubVcpV2[key];
                    var code = byte.Parse(key, System.Globalization.NumberStyles.HexNumber);
                
                    if(mainSubVcp == null)
                    {
                        FillVCPFeatureFeature(monitor, key, string.Empty, false);
                        if (_vcpFeatures.FeatureName != null)
                            continue;
                    }
                    else
                    {
                        bool isPrimaryVcp = false;
                        int nullKeyCount = 0;
                        foreach (var mkey in mainSubVcp.Keys)
                        {
                            if (mainSubVcp[mkey] == null)
                                nullKeyCount++;
                        }
                    
                        // An all-null child map, including an empty one, counts as a flat list of
                        // values.
                        if(nullKeyCount == mainSubVcp.Count)
                        {
                            if (key != "F8")
                                isPrimaryVcp = true;

                            FillVCPFeatureFeature(monitor, key, string.Empty, false);
                            // FeatureName is null when the resolved value is not a defined
                            // VCPMasterFunction; the code's children are then skipped.
                            if (_vcpFeatures.FeatureName == null)
                                continue;
                        }
                    
                        foreach (var subKey in mainSubVcp.Keys)
                        {
                            List<string> sub = mainSubVcp[subKey];
                            if (sub == null)
                            {
                                if(!string.IsNullOrEmpty(subKey))
                                {
                                    if (isPrimaryVcp)
                                    {
                                        // The child is a value of the master just built above,
                                        // resolved against _vcpFeatures.MasterFeature.
                                        FillSubVCPFeature(monitor, subKey, key);
                                    }
                                    else
                                    {
                                        // The child is a sub code: parent and child are resolved
                                        // together as one version 2 master feature.
                                        FillVCPFeatureFeature(monitor, key, subKey, true);
                                    }
                                }
                            }
                            else
                            {
                                FillVCPFeatureFeature(monitor, key, subKey, true);

                                // Grandchildren are added only under a master that resolved; an
                                // unresolved pair drops them.
                                if (_vcpFeatures.FeatureName != null && _vcpFeatures.MasterFeature != VCPMasterFunction.Default)
                                {
                                    foreach (var item in sub)
                                    {
                                        if (!string.IsNullOrEmpty(item))
                                        {
                                            FillSubVCPFeature(monitor, item, key);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
            }
            _logger.WriteLog(EventLevel.Informational, "Leaving FillV2FeatureSubFeature");
        }

        /// <summary>
        /// Resolves one master feature from a hex code, or from a code plus sub code when
        /// isVersion2 is set. It stores the result in _vcpFeatures and adds it, with its aliases,
        /// to the monitor when it resolved. Text that is not hex throws FormatException, which has
        /// no handler here and reaches the catch in FillCapabilityBasedFeatures.
        /// </summary>
        private void FillVCPFeatureFeature(MonitorInfo monitor, string vcpVal, string subcodeVal, bool isVersion2)
        {
            byte subcode = 0;
            string vcpCode = vcpVal;
            byte code = byte.Parse(vcpVal, System.Globalization.NumberStyles.HexNumber);
            if (isVersion2)
            {
                subcode = byte.Parse(subcodeVal, System.Globalization.NumberStyles.HexNumber);
                // For a version 2 pair, the stored VCPCode is the sub code string, not the parent
                // code; F8 with 00 stores '00'.
                vcpCode = subcodeVal;
            }

            // Replacing the object means sub features filled after this call attach only to this
            // master.
            _vcpFeatures = new VCPMasterFeature
            {
                SubFeatures = new List<VCPSubFunction>()
            };
            _vcpFeatures.MasterFeature = (VCPMasterFunction)GetVcpValues(code, subcode, isVersion2);
            _vcpFeatures.FeatureType = GetFeatureType(_vcpFeatures.MasterFeature);
            // Enum.GetName returns null for a value that is not a defined member, which callers
            // use to detect an unknown code.
            _vcpFeatures.FeatureName = Enum.GetName(typeof(VCPMasterFunction), _vcpFeatures.MasterFeature);
            _vcpFeatures.FeatureDescription = _vcpFeatures.FeatureName;
            // A Default or undefined master is still left in _vcpFeatures but is not added to the
            // monitor.
            if (_vcpFeatures.MasterFeature != VCPMasterFunction.Default && _vcpFeatures.FeatureName != null)
            {
                _vcpFeatures.VCPCode = vcpCode;
                monitor.VCPMasterFeatures.Add(_vcpFeatures);
                foreach (VCPMasterFunction alias in VCPCodeHandler.Instance.GetAliasesOfVCPMasterFunction(_vcpFeatures.MasterFeature))
                {
                    // Each alias gets its own entry but shares the same SubFeatures list instance.
                    // Sub features added later to the master therefore also show up under its
                    // aliases.
                    monitor.VCPMasterFeatures.Add(new VCPMasterFeature { MasterFeature = alias, FeatureName = alias.ToString(), FeatureDescription = alias.ToString(), FeatureType = _vcpFeatures.FeatureType, VCPCode = vcpCode, SubFeatures = _vcpFeatures.SubFeatures });
                }
            }
        }

        /// <summary>
        /// Resolves one sub function value against the master currently in _vcpFeatures. When the
        /// result is not Default, it is added both to the monitor's flat list and to that master's
        /// SubFeatures.
        /// </summary>
        private void FillSubVCPFeature(MonitorInfo monitor, string mainSubVcpKey, string mainVCPKey)
        {
            // Convert.ToByte with base 16 accepts the '0x' prefix, so '05' parses to 5; a code
            // that is not hex throws FormatException.
            byte subvcpValue = Convert.ToByte("0x" + mainSubVcpKey, 16);
            VCPSubFeature vCPSubFeature = new VCPSubFeature()
            {
                SubFeature = (VCPSubFunction)GetSubVcpValues(subvcpValue, this._vcpFeatures.MasterFeature)
            };
            vCPSubFeature.SubFeatureName = Enum.GetName(typeof(VCPSubFunction), vCPSubFeature.SubFeature);
            if (vCPSubFeature.SubFeature != VCPSubFunction.Default)
            {
                monitor.VCPSubFeatures.Add(vCPSubFeature);
                _vcpFeatures?.SubFeatures?.Add(vCPSubFeature.SubFeature);
            }
        }

        /// <summary>
        /// This is to convert a vcp value into enum
        /// </summary>
        /// <param name="vcpByte"></param>
        /// <returns></returns>
        private int GetVcpValues(byte vcpByte, byte subcodeByte, bool isVersion2)
        {
            //V3 does not have sub codes
            if (!isVersion2)
                return (int)VCPCodeHandler.Instance.GetVCPMasterFunctionOfByte(vcpByte);
            else
                return (int)VCPCodeHandler.Instance.GetVCPMasterFunctionOfByte(vcpByte, subcodeByte);
        }

        /// <summary>
        /// This is to get feature type in the specified feature of the monitor
        /// </summary>
        /// <param name="vCPFunction"></param>
        /// <returns></returns>
        private FeatureType GetFeatureType(VCPMasterFunction vCPFunction)
        {
            // Only the feature type is used; the lookup's other out values are discarded.
            bool isHasGetVCP;
            FeatureType featureType;
            byte code, subCode;
            VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vCPFunction, out isHasGetVCP, out featureType, out code, out subCode);
            return featureType;
        }

        /// <summary>
        /// This is to convert a subVcp value into enum
        /// </summary>
        /// <param name="subcodeByte"></param>
        /// <returns></returns>
        private int GetSubVcpValues(byte subcodeByte, VCPMasterFunction vcpCommand)
        {
            // The master is passed along with the byte, so the lookup is made per master.
            return (int)VCPCodeHandler.Instance.GetVCPSubFunctionOfByte(subcodeByte, vcpCommand);
        }
    }
}
