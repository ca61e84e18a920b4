/*
 * Builds a read-only description of one dialog flow from an XML element, covering the "flows on"
 * and "returns on" sides. Each side has exit-state triggers, auto-flow commands, an execution type
 * and a view map. The constructor does all the parsing in one pass. The query methods answer flow
 * decisions against the parsed parts: exit-state lookups, command matches, the $#CURR#$ and
 * $#PREV#$ command markers, and the flow and step type codes. CommandOriginal is the only value
 * not read from XML and must be assigned by the caller.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
    [Serializable]
    public class DialogFlowDefinition
    {
        private FlowsOn _FlowsOn;
        private FlowsOnAutoFlow _FlowsOnAutoFlow;
        private int _FlowsOnExecutionType;
        private FlowsOnViewMap _FlowsOnViewMap;
        private string _CommandSent;
        private bool _SendExitState;
        private ReturnsOn _ReturnsOn;
        private ReturnsOnAutoFlow _ReturnsOnAutoFlow;
        private int _ReturnsOnExecutionType;
        private ReturnsOnViewMap _ReturnsOnViewMap;
        private string _CommandReturned;
        private bool _ReturnExitState;
        private int _FlowType;
        private int _FlowProcedureStepType;
        private string _Destination;
        private string _CommandOriginal;

        /// <summary>
        /// Walks the direct children once and matches each by exact, case-sensitive element name.
        /// Unknown names are ignored. If a name appears twice, the later child overwrites the
        /// earlier one. Missing children leave their fields at null, 0 or false.
        /// </summary>
        public DialogFlowDefinition(XmlNode node)
        {
            XmlNode childNode;

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {

                childNode = node.ChildNodes[i];
                if (childNode.Name == "FlowsOn")
                {
                    _FlowsOn = new FlowsOn(childNode);
                }
                else if (childNode.Name == "FlowsOnAutoFlow")
                {
                    _FlowsOnAutoFlow = new FlowsOnAutoFlow(childNode);
                }
                else if (childNode.Name == "FlowsOnExecutionType")
                {
                    // Convert.ToInt32 on the element text throws FormatException for non-numeric
                    // text such as "A1". The same applies to the other integer children.
                    _FlowsOnExecutionType = Convert.ToInt32(childNode.InnerText);
                }
                else if (childNode.Name == "FlowsOnViewMap")
                {
                    _FlowsOnViewMap = new FlowsOnViewMap(childNode);
                }
                else if (childNode.Name == "CommandSent")
                {
                    _CommandSent = childNode.InnerText;
                }
                else if (childNode.Name == "ReturnsOn")
                {
                    _ReturnsOn = new ReturnsOn(childNode);
                }
                else if (childNode.Name == "ReturnsOnAutoFlow")
                {
                    _ReturnsOnAutoFlow = new ReturnsOnAutoFlow(childNode);
                }
                else if (childNode.Name == "ReturnsOnExecutionType")
                {
                    _ReturnsOnExecutionType = Convert.ToInt32(childNode.InnerText);
                }
                else if (childNode.Name == "ReturnsOnViewMap")
                {
                    _ReturnsOnViewMap = new ReturnsOnViewMap(childNode);
                }
                else if (childNode.Name == "CommandReturned")
                {
                    _CommandReturned = childNode.InnerText;
                }
                else if (childNode.Name == "SendExitState")
                {
                    // Convert.ToBoolean on a string accepts only "true" or "false", ignoring case
                    // and surrounding whitespace. Text such as "1" or "Y" throws FormatException
                    // instead of giving true.
                    _SendExitState = Convert.ToBoolean(childNode.InnerText);
                }
                else if (childNode.Name == "ReturnExitState")
                {
                    _ReturnExitState = Convert.ToBoolean(childNode.InnerText);
                }
                else if (childNode.Name == "FlowType")
                {
                    _FlowType = Convert.ToInt32(childNode.InnerText);
                }
                else if (childNode.Name == "FlowProcedureStepType")
                {
                    _FlowProcedureStepType = Convert.ToInt32(childNode.InnerText);
                }
                else if (childNode.Name == "Destination")
                {
                    _Destination = childNode.InnerText;
                }
            }
        }

        public FlowsOn FlowsOn
        {
            get { return (_FlowsOn); }
        }

        public FlowsOnAutoFlow FlowsOnAutoFlow
        {
            get { return (_FlowsOnAutoFlow); }
        }

        public int FlowsOnExecutionType
        {
            get { return (_FlowsOnExecutionType); }
        }

        public FlowsOnViewMap FlowsOnViewMap
        {
            get { return (_FlowsOnViewMap); }
        }

        public string CommandSent
        {
            get { return (_CommandSent); }
        }

        public bool SendExitState
        {
            get { return (_SendExitState); }
        }

        public ReturnsOn ReturnsOn
        {
            get { return (_ReturnsOn); }
        }

        public ReturnsOnAutoFlow ReturnsOnAutoFlow
        {
            get { return (_ReturnsOnAutoFlow); }
        }

        public int ReturnsOnExecutionType
        {
            get { return (_ReturnsOnExecutionType); }
        }

        public ReturnsOnViewMap ReturnsOnViewMap
        {
            get { return (_ReturnsOnViewMap); }
        }

        public string CommandReturned
        {
            get { return (_CommandReturned); }
        }

        public bool ReturnExitState
        {
            get { return (_ReturnExitState); }
        }

        public int FlowType
        {
            get { return (_FlowType); }
        }

        public int FlowProcedureStepType
        {
            get { return (_FlowProcedureStepType); }
        }

        public string Destination
        {
            get { return (_Destination); }
        }

        /// <summary>
        /// No XML child fills this value. It stays null until a caller sets it.
        /// </summary>
        public string CommandOriginal
        {
            get { return (_CommandOriginal); }
            set { _CommandOriginal = value; }
        }

        /// <summary>
        /// Returns true on the first Commands entry whose Value equals the command, compared
        /// ordinally. A null command never matches. This depends on a FlowsOnAutoFlow child having
        /// been parsed, because the loop reads _FlowsOnAutoFlow.Commands directly.
        /// </summary>
        public bool IsFlowsOnAutoFlow(string command)
        {
            foreach (Command c in _FlowsOnAutoFlow.Commands)
            {
                if (command != null && command.Equals(c.Value))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same match as IsFlowsOnAutoFlow, but against the ReturnsOnAutoFlow commands.
        /// </summary>
        public bool IsReturnsOnAutoFlow(string command)
        {
            foreach (Command c in _ReturnsOnAutoFlow.Commands)
            {
                if (command != null && command.Equals(c.Value))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Treats a non-null result from the FlowsOn indexer for this exit state as a trigger. A
        /// FlowsOn child must have been parsed first.
        /// </summary>
        public bool IsFlowsOn(int exitState)
        {
            return (_FlowsOn[exitState] != null);
        }

        /// <summary>
        /// Same lookup against ReturnsOn. A ReturnsOn child must have been present in the XML.
        /// </summary>
        public bool IsReturnsOn(int exitState)
        {
            return (_ReturnsOn[exitState] != null);
        }

        /// <summary>
        /// Matches only the exact marker text. A null or missing CommandSent gives false, because
        /// Equals is called on the literal.
        /// </summary>
        public bool CommandSentIsCurr()
        {
            return ("$#CURR#$".Equals(_CommandSent));
        }

        public bool CommandReturnedIsCurr()
        {
            return ("$#CURR#$".Equals(_CommandReturned));
        }

        /// <summary>
        /// Like CommandReturnedIsCurr, but tests the $#PREV#$ marker. Both can be false when
        /// CommandReturned holds an ordinary command or null.
        /// </summary>
        public bool CommandReturnedIsPrev()
        {
            return ("$#PREV#$".Equals(_CommandReturned));
        }

        /// <summary>
        /// True only when FlowType is 0. That includes the case where no FlowType child was
        /// present, since the field then defaults to 0.
        /// </summary>
        public bool IsTransfer()
        {
            return (0 == _FlowType);
        }

        public bool IsSendExitState()
        {
            return (_SendExitState);
        }

        public bool IsReturnExitState()
        {
            return (_ReturnExitState);
        }

        /// <summary>
        /// True only when FlowProcedureStepType is exactly 1.
        /// </summary>
        public bool IsExternal()
        {
            return (_FlowProcedureStepType == 1);
        }
    }
}
