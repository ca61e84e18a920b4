/*
 * Filters the occurrences of a repeating group using a text criteria expression. Execute checks
 * its inputs, then Parse turns the criteria into an RPN token list in two stages: TokenizeCriteria
 * splits the text into TIRFLTRToken objects, and ParseExpression consumes them and maps each
 * numeric field reference to its PVDescriptor. filter then walks the occurrences up to the
 * cardinality. For each row whose selection character passes TIRGSEL.Execute, it evaluates the RPN
 * with testRow, and rows that fail the criteria get a character from TIRSSEL written back. A
 * nonzero status from any stage is reported through globdata's error data, with a message key
 * built from that status.
 */
namespace bravavia.gen.abrt.functions
{
	using System;
	using System.Collections;
	using bravavia.gen.exits.common;
	using bravavia.gen.localizationrt;
	using bravavia.gen.vwrt.types;
	/// <summary>Filters a multiple-occurrence set of data structures to display only those meeting a defined criteria. 
	/// </summary>
	 
	public class TIRFLTR
	{

		public static void  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, RGVDescriptor rgvDescriptor, System.String criteria)
		{
			
			// The function name is recorded before any check, so every error set below is
			// attributed to TIRFLTR.
			globdata.GetErrorData().SetFunctionName("TIRFLTR");
			// A null descriptor or criteria sets error 154. Because the later branches are
			// else-if, nothing else runs after that.
			if (rgvDescriptor == null || criteria == null)
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(154);
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM154E", null, globdata.GetStateData().Culture));
			}
			
			// jump out if the rgv's cardinality is set to 0.
			else if (rgvDescriptor.GetCardinality() == 0)
			{
				// No error is recorded here, so an empty group counts as success.
				return ;
			}
			else
			{
				try
				{
					short criteriaStatus = 0;
					
					// Parse fills criteriaRPN and filter then reads it, so these two calls must
					// stay in this order.
					System.Collections.ArrayList criteriaRPN = new System.Collections.ArrayList();
					
					criteriaStatus = Parse(criteria, rgvDescriptor.GetPVDescriptors(), criteriaRPN);
					if (criteriaStatus != 0)
					{
						globdata.GetErrorData().SetErrorEncountered('Y');
						globdata.GetErrorData().SetLastStatus("IE");
						globdata.GetErrorData().SetErrorMessageNumber(criteriaStatus);
						// Status codes double as message numbers: a status of 155 builds the key
						// TIRM155E.
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM" + criteriaStatus + "E", null, globdata.GetStateData().Culture));
						return ;
					}
					
					criteriaStatus = filter(rp1, rp2, globdata, rgvDescriptor, criteriaRPN);
					if (criteriaStatus != 0)
					{
						globdata.GetErrorData().SetErrorEncountered('Y');
						globdata.GetErrorData().SetLastStatus("IE");
						globdata.GetErrorData().SetErrorMessageNumber(criteriaStatus);
						globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM" + criteriaStatus + "E", null, globdata.GetStateData().Culture));
						return ;
					}
				}
				catch (System.Exception)
				{
					// Don't care what the exception was.  Just fail.
					globdata.GetErrorData().SetErrorEncountered('Y');
					// Any exception thrown while parsing or filtering is reported as 156, whatever
					// its cause.
					globdata.GetErrorData().SetLastStatus("IE");
					globdata.GetErrorData().SetErrorMessageNumber(156);
					globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "TIRM156E", null, globdata.GetStateData().Culture));
				}
			}
		}
		/// <summary>
		/// Returns 0 on success or a message number. It returns 156 when there are no PV
		/// descriptors, 154 for null criteria or a syntax error, and 155 when the trimmed criteria
		/// is empty or produces no RPN tokens.
		/// </summary>
		private static short Parse(System.String criteria, PVDescriptor[] pvDescriptors, System.Collections.ArrayList criteriaRPN)
		{
			
			if (pvDescriptors == null)
			{
				return 156;
			}
			if (criteria == null)
			{
				return 154;
			}
			// Trimming means all-blank criteria such as "   " is reported as empty (155), not as a
			// syntax error.
			criteria = criteria.Trim();
			if (criteria.Length == 0)
			{
				return 155;
			}
			
			short status = 0;
			
			criteriaRPN.Clear();
			
			// stage 1 - split criteria into tokens
			
			System.Collections.ArrayList tokenList = new System.Collections.ArrayList();
			
			status = TokenizeCriteria(tokenList, criteria);
			if (status != 0)
			{
				return status;
			}
			
			// stage 2 - create RPN expression list
			
			status = ParseExpression(tokenList, pvDescriptors, criteriaRPN, 0);
			if (status != 0)
			{
				return status;
			}
			
			// Criteria made only of parentheses, such as "()", parses without error but adds
			// nothing, so it is reported as empty here.
			if (criteriaRPN.Count == 0)
			{
				return 155;
			}
			
			return 0;
		}
		/// <summary>
		/// Scans the criteria left to right and appends tokens, dropping spaces. It returns 154
		/// only for an unterminated quoted literal, otherwise 0. For example, 1&gt;="A B" and
		/// (2&lt;&gt;5) gives literal "1", &gt;=, literal "A B", AND, (, literal "2", &lt;&gt;,
		/// literal "5", ).
		/// </summary>
		private static short TokenizeCriteria(System.Collections.ArrayList tokenArrayList, System.String criteria)
		{
			
			int currentOffset = 0;
			while (currentOffset < criteria.Length)
			{
				System.String element;
				switch (criteria[currentOffset])
				{
					
					case ' ': 
						currentOffset++;
						break;
					
					case '(': 
						tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.LEFT_PAREN, null));
						currentOffset++;
						break;
					
					case ')': 
						tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.RIGHT_PAREN, null));
						currentOffset++;
						break;
					
					case '=': 
						tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.OP_EQUALS, null));
						currentOffset++;
						break;
					
					// The two-character operators are checked before the single one. The length
					// test keeps the lookahead inside the string, so a trailing '<' becomes a
					// plain less-than.
					case '<': 
						if (currentOffset + 1 < criteria.Length)
						{
							if (criteria[currentOffset + 1] == '>')
							{
								tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.OP_NOT_EQUAL, null));
								currentOffset++;
								currentOffset++;
								break;
							}
							if (criteria[currentOffset + 1] == '=')
							{
								tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.OP_LESS_THAN_EQUAL, null));
								currentOffset++;
								currentOffset++;
								break;
							}
						}
						tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.OP_LESS_THAN, null));
						currentOffset++;
						break;
					
					case '>': 
						if (currentOffset + 1 < criteria.Length)
						{
							if (criteria[currentOffset + 1] == '=')
							{
								tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.OP_GREATER_THAN_EQUAL, null));
								currentOffset++;
								currentOffset++;
								break;
							}
						}
						tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.OP_GREATER_THAN, null));
						currentOffset++;
						break;
					
					// Quoted text keeps spaces and operator characters, and there is no escape for
					// a quote. The closing quote is consumed; reaching the end without one returns
					// 154.
					case '"': 
						currentOffset++;
						element = "";
						for (; currentOffset < criteria.Length; currentOffset++)
						{
							if (criteria[currentOffset] == '"')
							{
								break;
							}
							element += criteria[currentOffset];
						}
						if (currentOffset < criteria.Length && criteria[currentOffset] == '"')
						{
							tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.DATA_LITERAL, element));
							currentOffset++;
						}
						else
						{
							return 154;
						}
						break;
					
					default: 
						// Keywords are matched case-insensitively, so AND, And and and all give
						// OP_AND.
						if (Char.ToLower(criteria[currentOffset]) == 'a')
						{
							if (currentOffset + 2 < criteria.Length)
							{
								if (Char.ToLower(criteria[currentOffset + 1]) == 'n' && Char.ToLower(criteria[currentOffset + 2]) == 'd')
								{
									tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.OP_AND, null));
									currentOffset++;
									currentOffset++;
									currentOffset++;
									break;
								}
							}
						}
						
						if (Char.ToLower(criteria[currentOffset]) == 'o')
						{
							if (currentOffset + 1 < criteria.Length)
							{
								if (Char.ToLower(criteria[currentOffset + 1]) == 'r')
								{
									tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.OP_OR, null));
									currentOffset++;
									currentOffset++;
									break;
								}
							}
						}
						
						// Anything else is an unquoted literal that runs up to the next
						// parenthesis, comparison character or space. A quote does not end it.
						element = "";
						for (; currentOffset < criteria.Length; currentOffset++)
						{
							if (criteria[currentOffset] == ')' || criteria[currentOffset] == '(' || criteria[currentOffset] == '=' || criteria[currentOffset] == '<' || criteria[currentOffset] == '>' || criteria[currentOffset] == ' ')
							{
								break;
							}
							element += criteria[currentOffset];
						}
						tokenArrayList.Add(new TIRFLTRToken(TIRFLTRToken.DATA_LITERAL, element));
						break;
					
				}
			}
			return 0;
		}
		/// <summary>
		/// Consumes tokens from the front of the list and appends the expression to criteriaRPN in
		/// postfix order. It recurses for parentheses and for the right operand of AND/OR.
		/// previousOperator is 0 at top level and inside parentheses. When it is nonzero, the call
		/// stops at the next AND/OR, so operators chain left to right with no precedence:
		/// comparisons A and B or C give A B AND C OR.
		/// </summary>
		private static short ParseExpression(System.Collections.ArrayList tokenArrayList, PVDescriptor[] pvDescriptors, System.Collections.ArrayList criteriaRPN, int previousOperator)
		{
			
			short status = 0;
			
			if (tokenArrayList.Count == 0)
			{
				// An empty list here, for example after a trailing AND, is a syntax error.
				return 154;
			}
			
			while (tokenArrayList.Count != 0)
			{
				
				TIRFLTRToken currentToken = (TIRFLTRToken) tokenArrayList[0];
				tokenArrayList.RemoveAt(0);
				
				switch (currentToken.type)
				{
					
					case TIRFLTRToken.LEFT_PAREN: 
						// The nested call stops at the right parenthesis and puts it back; it is
						// consumed and checked here.
						status = ParseExpression(tokenArrayList, pvDescriptors, criteriaRPN, 0);
						if (status != 0)
						{
							return status;
						}
						
						if (tokenArrayList.Count == 0)
						{
							return 154;
						}
						currentToken = (TIRFLTRToken) tokenArrayList[0];
						tokenArrayList.RemoveAt(0);
						if (currentToken.type != TIRFLTRToken.RIGHT_PAREN)
						{
							return 154;
						}
						break;
					
					case TIRFLTRToken.RIGHT_PAREN: 
						// The right parenthesis is returned to the list so that the call which
						// handled the matching left parenthesis can consume it.
						tokenArrayList.Insert(0, currentToken);
						return 0;
					
					case TIRFLTRToken.OP_AND: 
						case TIRFLTRToken.OP_OR: 
						// While this call is parsing an operand of an earlier AND/OR, a new AND/OR
						// ends that operand and is left for the caller.
						if (previousOperator != 0)
						{
							tokenArrayList.Insert(0, currentToken);
							return 0;
						}
						
						status = ParseExpression(tokenArrayList, pvDescriptors, criteriaRPN, currentToken.type);
						if (status != 0)
						{
							return status;
						}
						// The operator is appended after the tokens of both operands, which gives
						// postfix order.
						criteriaRPN.Add(currentToken);
						break;
					
					
					case TIRFLTRToken.DATA_LITERAL: 
						try
						{
							// A field reference is a 1-based PV number written as a plain literal,
							// so "2" refers to pvDescriptors[1]. A non-numeric literal makes
							// Convert throw, and the catch returns 154.
							int pv = System.Convert.ToInt32((System.String)currentToken.data);
							
							if (pv < 1 || pv - 1 > pvDescriptors.Length)
							{
								return 154;
							}
							
							// set up pv token object with a ref to pv descriptor
							TIRFLTRToken pv_token = new TIRFLTRToken(TIRFLTRToken.DATA_PV, pvDescriptors[pv - 1]);
							
							// verify that comparison operator is present
							TIRFLTRToken comparison_token = (TIRFLTRToken) tokenArrayList[0];
							// Reading index 0 of an empty list throws, and the catch turns that
							// into 154, so a missing operator or literal is a syntax error.
							tokenArrayList.RemoveAt(0);
							
							switch (comparison_token.type)
							{
								
								case TIRFLTRToken.OP_EQUALS:  case TIRFLTRToken.OP_NOT_EQUAL: 
								case TIRFLTRToken.OP_LESS_THAN:  case TIRFLTRToken.OP_LESS_THAN_EQUAL: 
								case TIRFLTRToken.OP_GREATER_THAN:  case TIRFLTRToken.OP_GREATER_THAN_EQUAL: 
									break;
								
								default: 
									return 154;
								
							}
							
							// verify that literal is present
							TIRFLTRToken literal_token = (TIRFLTRToken) tokenArrayList[0];
							tokenArrayList.RemoveAt(0);
							if (literal_token.type != TIRFLTRToken.DATA_LITERAL)
							{
								return 154;
							}
							
							// comparison is valid (just need a valid token set
							// ordering is equal left operand, right operand, operator
							
							criteriaRPN.Add(pv_token);
							criteriaRPN.Add(literal_token);
							criteriaRPN.Add(comparison_token);
						}
						catch (System.Exception)
						{
							return 154;
						}
						break;
					
					default: 
						return 154;
					
				}
			}
			return 0;
		}
		/// <summary>
		/// Returns 0, or 154 when a selection value has an unsupported type or testRow reports an
		/// error. Rows handled before the failure keep their changes.
		/// </summary>
		private static short filter(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, RGVDescriptor rgvDescriptor, System.Collections.ArrayList criteriaRPN)
		{
			
			int cardinality = rgvDescriptor.GetCardinality();
			
			// load select character array from the select character presentation view
			PVDescriptor[] pvDescriptors = rgvDescriptor.GetPVDescriptors();
			// The selection-character column is one of the same PV descriptors, chosen by
			// GetSelectCharOffset. Its PV is treated as an array indexed by row.
			PVDescriptor selPVDescriptor = pvDescriptors[rgvDescriptor.GetSelectCharOffset()];
			
			System.Object pv = selPVDescriptor.GetPV();
			
			// test occurrence selection character and occurrence's qualifying data
			for (int row = 0; row < cardinality; row++)
			{
				// The selection value may be a char, a BaseAttr or a string. For the last two, its
				// first character is used, and an empty value counts as a space.
				char select_char = ' ';
				System.Object pvValue = ((System.Array) pv).GetValue(row);
				if (pvValue is System.Char)
				{
					select_char = (char) pvValue;
				}
				else if (pvValue is BaseAttr)
				{
					if (((BaseAttr) pvValue).ToString().Length < 1)
						select_char = ' '; 
					else
						select_char = ((BaseAttr) pvValue).ToString()[0];
				}
				else if (pvValue is System.String)
				{
					if (((System.String) pvValue).Length < 1)
						select_char = ' '; 
					else
						select_char = ((System.String) pvValue)[0];
				}
				else
				{
					
					return 154;
					
				}
				
				
				// Only rows whose selection character passes TIRGSEL.Execute with '1' are tested
				// against the criteria; other rows are left unchanged.
				if (TIRGSEL.Execute(rp1, rp2, globdata, select_char, '1'))
				{
					// testRow returns 1 when the row meets the criteria, 0 when it does not, and
					// -1 on error. Only non-matching rows are changed.
					switch (testRow(pvDescriptors, row, criteriaRPN))
					{
						
						case 0: 
							select_char = TIRSSEL.Execute(rp1, rp2, globdata, select_char, '2');
							// The new character is written back in the form it was read: as the
							// array element, into the BaseAttr itself, or as the string's first
							// character with the rest kept. For example, "XABC" becomes
							// select_char followed by "ABC".
							if (pvValue is System.Char)
							{
								((System.Array) pv).SetValue(select_char, row);
							}
							else if (pvValue is BaseAttr)
							{
								((BaseAttr) pvValue).SetNativeChar(select_char);
							}
							else if (pvValue is System.String)
							{
								if (((System.String) pvValue).Length < 1)
									((System.Array) pv).SetValue(select_char.ToString(), row);
								else
									((System.Array) pv).SetValue(select_char.ToString() + ((System.String) pvValue).Substring(1), row);
							}
							break;
						
						case 1: 
							break;
						
						default: 
							return 154;
						
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Evaluates the RPN list for one row on a stack. Literals and PV tokens are pushed; each
		/// comparison pops a literal, then a PV, and pushes a DATA_BOOLEAN; AND/OR pop two booleans
		/// and push one. Returns 1 for true, 0 for false, and -1 for a malformed stack or any
		/// exception.
		/// </summary>
		private static short testRow(PVDescriptor[] pvDescriptors, int row, System.Collections.ArrayList criteriaRPN)
		{
			
			System.Collections.Stack evalStack = new System.Collections.Stack(); // expression stack
			
			try
			{
				// evaluate the RPN expression against the current occurrence
				for (int i = 0; i < criteriaRPN.Count; i++)
				{
					
					TIRFLTRToken token = (TIRFLTRToken) criteriaRPN[i];
					
					switch (token.type)
					{
						
						case TIRFLTRToken.DATA_LITERAL: 
						case TIRFLTRToken.DATA_PV: 
							// push all literals and PVs present
							
							evalStack.Push(token);
							break;
						
						case TIRFLTRToken.OP_EQUALS:  
						case TIRFLTRToken.OP_NOT_EQUAL: 
						case TIRFLTRToken.OP_LESS_THAN:  
						case TIRFLTRToken.OP_LESS_THAN_EQUAL: 
						case TIRFLTRToken.OP_GREATER_THAN:  
						case TIRFLTRToken.OP_GREATER_THAN_EQUAL: 
							if (evalStack.Count < 2)
							{
								return - 1;
							}
							
							// compare two literal operands next to each other and push the result
							TIRFLTRToken clause_2 = (TIRFLTRToken) evalStack.Pop();
							// ParseExpression fixes the operand order: the literal is on top and
							// the PV is below it.
							if (clause_2.type != TIRFLTRToken.DATA_LITERAL)
							{
								return - 1;
							}
							
							TIRFLTRToken clause_1 = (TIRFLTRToken) evalStack.Pop();
							if (clause_1.type != TIRFLTRToken.DATA_PV)
							{
								return - 1;
							}
							
							// The PV is read for the current row each time, so one RPN list serves
							// every occurrence.
							System.Object pvValue = ((System.Array) ((PVDescriptor) clause_1.data).GetPV()).GetValue(row);
							
							// convert the native PV value into an appropriate literal subtype of BaseAttr
							System.Object pv_literal;
							if (pvValue is BaseAttr)
							{
								pv_literal = pvValue;
							}
							else if (pvValue is System.Int32)
							{
								// An Int32 value is read as a date or a time when the descriptor's
								// PV type says so. Any other type, including 1, makes it an
								// IntAttr.
								switch (((PVDescriptor) clause_1.data).GetPVType())
								{
									
									case PVDescriptor.PVTypeDate: 
										pv_literal = DateAttr.GetInstance((System.Int32) pvValue);
										break;
									
									case PVDescriptor.PVTypeTime: 
										pv_literal = TimeAttr.GetInstance((System.Int32) pvValue);
										break;
									
									case 1: 
										
									default: 
										pv_literal = IntAttr.GetInstance((System.Int32) pvValue);
										break;
									
								}
							}
							else if (pvValue is System.String)
							{
								switch (((PVDescriptor) clause_1.data).GetPVType())
								{
									
									// A string becomes a timestamp only for PVTypeTimestamp;
									// otherwise it is compared as a StringAttr.
									case PVDescriptor.PVTypeTimestamp: 
										pv_literal = TimestampAttr.GetInstance((System.String) pvValue);
										break;
									
									case 1: 
										
									default: 
										pv_literal = StringAttr.GetInstance((System.String) pvValue);
										break;
									
								}
							}
							else if (pvValue is System.Char)
							{
								
								pv_literal = CharAttr.GetInstance((System.Char) pvValue);
							}
							else if (pvValue is System.Decimal)
							{
								
								pv_literal = DecimalAttr.GetInstance((System.Decimal) pvValue);
							}
							else if (pvValue is System.Boolean)
							{
								
								pv_literal = BooleanAttr.GetInstance((System.Boolean) pvValue);
							}
							else if (pvValue is System.Int16)
							{
								
								pv_literal = ShortAttr.GetInstance((System.Int16) pvValue);
							}
							else if (pvValue is System.Double)
							{
								
								pv_literal = DoubleAttr.GetInstance((System.Double) pvValue);
							}
							else if (pvValue is System.Single)
							{
								
								pv_literal = FloatAttr.GetInstance((System.Single) pvValue);
							}
							else if (pvValue is System.Int64)
							{
								
								pv_literal = LongAttr.GetInstance((System.Int64) pvValue);
							}
							else
							{
								// A value of any other type is wrapped as an ObjectAttr.
								pv_literal = ObjectAttr.GetInstance(pvValue);
							}
							
							// operators for PV clauses can only be the following
							switch (token.type)
							{
								
								case TIRFLTRToken.OP_EQUALS: 
									// The right operand is the literal's raw string data. The sign
									// of CompareExit.CompareTo decides each operator; for example,
									// a negative result makes < true and >= false.
									evalStack.Push(new TIRFLTRToken(TIRFLTRToken.DATA_BOOLEAN, CompareExit.CompareTo(pv_literal, clause_2.data) == 0));
									break;
								
								case TIRFLTRToken.OP_NOT_EQUAL: 
									evalStack.Push(new TIRFLTRToken(TIRFLTRToken.DATA_BOOLEAN, CompareExit.CompareTo(pv_literal, clause_2.data) != 0));
									break;
								
								case TIRFLTRToken.OP_LESS_THAN: 
									evalStack.Push(new TIRFLTRToken(TIRFLTRToken.DATA_BOOLEAN, CompareExit.CompareTo(pv_literal, clause_2.data) < 0));
									break;
								
								case TIRFLTRToken.OP_LESS_THAN_EQUAL: 
									evalStack.Push(new TIRFLTRToken(TIRFLTRToken.DATA_BOOLEAN, CompareExit.CompareTo(pv_literal, clause_2.data) <= 0));
									break;
								
								case TIRFLTRToken.OP_GREATER_THAN: 
									evalStack.Push(new TIRFLTRToken(TIRFLTRToken.DATA_BOOLEAN, CompareExit.CompareTo(pv_literal, clause_2.data) > 0));
									break;
								
								case TIRFLTRToken.OP_GREATER_THAN_EQUAL: 
									evalStack.Push(new TIRFLTRToken(TIRFLTRToken.DATA_BOOLEAN, CompareExit.CompareTo(pv_literal, clause_2.data) >= 0));
									break;
								
								default: 
									return - 1;
								
							}
							break;
						
						case TIRFLTRToken.OP_AND: 
							case TIRFLTRToken.OP_OR: 
							if (evalStack.Count < 2)
							{
								return - 1;
							}
							
							// compare two literal operands next to each other and push the result
							clause_2 = (TIRFLTRToken) evalStack.Pop();
							if (clause_2.type != TIRFLTRToken.DATA_BOOLEAN)
							{
								return - 1;
							}
							
							clause_1 = (TIRFLTRToken) evalStack.Pop();
							if (clause_1.type != TIRFLTRToken.DATA_BOOLEAN)
							{
								return - 1;
							}
							
							// operators for boolean operands can only be the following
							switch (token.type)
							{
								
								case TIRFLTRToken.OP_AND: 
									// Both operands are evaluated before this point, so AND and OR
									// do not skip any comparison.
									evalStack.Push(new TIRFLTRToken(TIRFLTRToken.DATA_BOOLEAN, ((System.Boolean) clause_1.data && ((System.Boolean) clause_2.data))));
									break;
								
								case TIRFLTRToken.OP_OR: 
									evalStack.Push(new TIRFLTRToken(TIRFLTRToken.DATA_BOOLEAN, ((System.Boolean) clause_1.data || ((System.Boolean) clause_2.data))));
									break;
								
								default: 
									return - 1;
								
							}
							break;
						
						default: 
							return - 1;
						
					}
				}
				
				// at the end of the RPN, there should only be one result on the
				// data stack, and it should be true or false.
				
				if (evalStack.Count != 1)
				{
					return - 1;
				}
				TIRFLTRToken result = (TIRFLTRToken) evalStack.Pop();
				if (result.type != TIRFLTRToken.DATA_BOOLEAN)
				{
					return - 1;
				}
				
				// True maps to 1, the value filter treats as meeting the criteria.
				if ((System.Boolean) result.data == true)
					return 1; 
				else
					return 0;
			}
			catch (System.Exception)
			{
				// Don't care what the exception was.  Just fail.
				return - 1;
			}
		}
	}

	/// <summary>
	/// A parse or evaluation token. type is one of the constants below. data holds the literal text
	/// for DATA_LITERAL, the PVDescriptor for DATA_PV, a boolean for DATA_BOOLEAN, and null for
	/// operators and parentheses.
	/// </summary>
	public class TIRFLTRToken
	{
		/// <summary>
		/// The codes are grouped by range: data kinds 1 to 3, operators 21 to 28, and parentheses
		/// 41 and 42. ParseExpression and testRow switch on these exact values.
		/// </summary>
		public const int TYPE_NONE = 0;
		public const int DATA_LITERAL = 1;
		public const int DATA_PV = 2;
		public const int DATA_BOOLEAN = 3;
		public const int OP_AND = 21;
		public const int OP_OR = 22;
		public const int OP_EQUALS = 23;
		public const int OP_NOT_EQUAL = 24;
		public const int OP_LESS_THAN = 25;
		public const int OP_LESS_THAN_EQUAL = 26;
		public const int OP_GREATER_THAN = 27;
		public const int OP_GREATER_THAN_EQUAL = 28;
		public const int LEFT_PAREN = 41;
		public const int RIGHT_PAREN = 42;
		
		public int type;
		public System.Object data;
		
		public TIRFLTRToken(int newType, System.Object newData)
		{
			type = newType;
			data = newData;
		}
	}
}
