/*
 * Calls the built-in functions through their Execute entry points with null runtime parameters and
 * the session's GlobData, checking both each result and the error state GlobData records.
 * AssertError reads that state and then replaces GlobData, so each check covers the calls since
 * the previous one, and the error cases that follow start clean. The reflection and command tests
 * build a BusinessSystemManager and a ProcedureStepManager from a StartupInfo to give functions
 * the context they need.
 */
using System;
using System.IO;
using System.Reflection;
using bravavia.gen.abrt;
using bravavia.gen.abrt.functions;
using bravavia.gen.amrt;
using bravavia.gen.fmrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.wmrt;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The built-in functions as generated action blocks call them: the runtime parameters, the
    /// session's GlobData and the function's own arguments. The registry functions write under
    /// the HOME that test.sh gives the test run.
    /// </summary>
    public class FunctionTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts with fresh GlobData.
        /// </summary>
        GlobData globdata = new GlobData();

        /// <summary>Asserts the error the last call left and clears it for the next call.</summary>
        void AssertError(int number, string message, bool encountered = false)
        {
            ErrorData error = globdata.GetErrorData();
            Assert.Equal(number, error.GetErrorMessageNumber());
            Assert.StartsWith(message, error.GetErrorMessage());
            Assert.Equal(encountered ? 'Y' : ' ', error.GetErrorEncountered());
            // A new GlobData leaves the next call with no error number, message or encountered
            // flag.
            globdata = new GlobData();
        }

        [Fact]
        public void DateAndTimeFunctions()
        {
            StringAttr text = StringAttr.GetInstance();
            IntAttr days = IntAttr.GetInstance();
            DateAttr date = DateAttr.GetInstance();
            // Results come back through attribute objects from GetInstance; 20241231 is a Tuesday.
            TIRFDOW.Execute(null, null, globdata, 20241231, text);
            Assert.Equal("TUESDAY", text.Get());
            // TIRFDAYS turns the date into a day count and TIRFDTEN turns it back, so the round
            // trip must give the same date.
            TIRFDAYS.Execute(null, null, globdata, 20241231, days);
            TIRFDTEN.Execute(null, null, globdata, days.Get(), date);
            Assert.Equal(20241231, date.Get());
            // Month/day/year text is read into the same yyyymmdd form.
            TIRFDTEC.Execute(null, null, globdata, "12/31/2024", date);
            Assert.Equal(20241231, date.Get());
            TimestampAttr timestamp = TimestampAttr.GetInstance();
            // The separators are dropped, giving 20 digits: the date, the time and six fractional
            // digits.
            TIRFTSC.Execute(null, null, globdata, "2024-12-31-13.45.10.123456", timestamp);
            Assert.Equal("20241231134510123456", timestamp.Get());
            IntAttr leapDay = IntAttr.GetInstance();
            leapDay.Set(20240229);
            // Adding one year to 29 February 2024 gives 28 February 2025, since 2025 has no 29
            // February.
            TIRDAT2.IncrementDate(leapDay, TIRDAT2.DF_YYYYMMDD, 1, 0, 0);
            Assert.Equal(20250228, leapDay.Get());
            // A single fractional digit is padded on the right, so ".5" becomes 500000.
            TIRFTSC.Execute(null, null, globdata, "2024-12-31-13.45.10.5", timestamp);
            Assert.Equal("20241231134510500000", timestamp.Get());
            IntAttr time = IntAttr.GetInstance();
            // In the HHMMSSTH layout 134501250 is 13:45:01.250, so the second is 1 and the
            // thousandths are 250.
            time.Set(134501250);
            Assert.Equal(1, TIRDAT2.GetTimeSecondValue(time, TIRDAT2.TF_HHMMSSTH));
            Assert.Equal(250, TIRDAT2.GetTimeThousandthValue(time, TIRDAT2.TF_HHMMSSTH));
            // The spaces around the colon are accepted and PM adds twelve hours, giving 133000; a
            // return of 0 means it parsed.
            Assert.Equal(0, TIRDAT2.ParseTime("1 : 30 PM", time, TIRDAT2.TF_HHMMSS));
            Assert.Equal(133000, time.Get());
            AssertError(0, "");

            ShortAttr day = ShortAttr.GetInstance();
            // Month 13 makes TIRFDAY set the last status "IE" and error 137 with the encountered
            // flag.
            TIRFDAY.Execute(null, null, globdata, 20241332, day);
            Assert.Equal("IE", globdata.GetErrorData().GetLastStatus());
            AssertError(137, "TIRM137E", true);
            // 2023 is not a leap year, so 20230229 fails validation.
            leapDay.Set(20230229);
            Assert.False(TIRDAT2.ValidateDate(leapDay, TIRDAT2.DF_YYYYMMDD, text));
        }

        [Fact]
        public void StringFunctions()
        {
            StringAttr result = StringAttr.GetInstance();
            // The trailing blank of the first operand is dropped before joining, giving "ABCD".
            TIRFCCAT.Execute(null, null, globdata, "AB ", "CD", result);
            Assert.Equal("ABCD", result.Get());
            // Start 2 and length 3 count from one, giving the characters B, C and D.
            TIRFSSTR.Execute(null, null, globdata, "ABCDEF", 'Y', 2, 'Y', 3, result);
            Assert.Equal("BCD", result.Get());
            TIRFTRIM.Execute(null, null, globdata, "AB  ", result);
            Assert.Equal("AB", result.Get());
            ShortAttr position = ShortAttr.GetInstance();
            // The result is the position of the first character of "ABC1" not found in "ABC": the
            // '1' at position 4.
            TIRFVRFY.Execute(null, null, globdata, "ABC1", "ABC", position);
            Assert.Equal(4, position.Get());
            Assert.Equal("R163", Soundex.Execute(null, null, globdata, "Rupert"));
            // The first token ends at the first of any delimiter character, here the comma.
            Assert.Equal("a", StringToken.Execute(null, null, globdata, "a,b;c", ",;"));
            // Character code 233 is é.
            Assert.Equal("\u00e9", SpecialCharacter.Execute(null, null, globdata, 233));
            AssertError(0, "");

            // A digit makes Soundex return an empty string and record error 1001 without the
            // encountered flag.
            Assert.Equal("", Soundex.Execute(null, null, globdata, "R2"));
            AssertError(1001, "The input holds characters other than letters");
        }

        [Fact]
        public void NumberFunctions()
        {
            // ROUND_NONE cuts 2.345 to 2.34, whereas Round below gives 2.35.
            Assert.Equal(2.34, TIRD2DEC.Execute(2.345, 2, TIRD2DEC.ROUND_NONE));
            Assert.Equal(2.35, Round.Execute(null, null, globdata, 2.345, 2));
            // Compared to nine decimal places, since the floating-point sine is not exact.
            Assert.Equal(1.0, Sine.Execute(null, null, globdata, Math.PI / 2), 9);
            // 88.85 is the payment on 1000 at 1 percent per period over 12 periods: 10 / (1 -
            // 1.01^-12).
            Assert.Equal(88.85, AnnuityPayment.Execute(null, null, globdata, 1000.0, 1.0, 12), 2);
            // 13! is 6227020800, beyond the range of int.
            Assert.Equal(6227020800.0, Factorial.Execute(null, null, globdata, 13));
            AssertError(0, "");

            // 20 places lies outside -14 to 14, so error 506 is recorded.
            Round.Execute(null, null, globdata, 2.345, 20);
            AssertError(506, "The input must be between -14 and 14.");
            // 2 lies outside the domain of arcsine, so error 500 is recorded.
            ArcSine.Execute(null, null, globdata, 2);
            AssertError(500, "The input must be between -1.0 and 1.0.");
            // Zero periods record error 502.
            AnnuityPayment.Execute(null, null, globdata, 1000.0, 1.0, 0);
            AssertError(502, "The input must be greater than zero.");
        }

        [Fact]
        public void BigDecimalFunctions()
        {
            // The decimal helpers take string, int and decimal operands mixed: "1.10" plus 2 gives
            // 3.10.
            Assert.Equal(3.10m, TIRBDADD.Add("1.10", 2));
            Assert.Equal(3.0m, TIRBDMUL.Multiply(1.5m, "2"));
            Assert.True(TIRBDEQ.Equals("2.0", 2));
            Assert.Equal(2.35m, TIRBDRND.RoundToDecimal(2.345m, 2));
            // Division by zero throws instead of recording an error, as these helpers take no
            // GlobData.
            Assert.Throws<DivideByZeroException>(() => TIRBDDIV.Divide(1m, 0));
        }

        [Fact]
        public void ColourFunctionsTakeApartWhatColorRefRGBPacks()
        {
            // ColorRefRGB packs three components into one int, and the Get functions take each
            // back out.
            int rgb = ColorRefRGB.Execute(null, null, globdata, 10, 20, 30);
            Assert.Equal(10, GetRed.Execute(null, null, globdata, rgb));
            Assert.Equal(20, GetGreen.Execute(null, null, globdata, rgb));
            Assert.Equal(30, GetBlue.Execute(null, null, globdata, rgb));
            AssertError(0, "");

            // A component above 255 gives -1 and error 100, and the description is prefixed with
            // the function name.
            Assert.Equal(-1, ColorRefRGB.Execute(null, null, globdata, 300, 20, 30));
            Assert.Equal("ColorRefRGB: The colour value must be between 0 and 255.",
                GetFunctionErrorDescription.Execute(null, null, globdata));
            AssertError(100, "The colour value must be between 0 and 255.");
        }

        [Fact]
        public void RegistryFunctionsKeepKeysAndValues()
        {
            // After RegCreateKey the name "Current_Key" refers to the key just created, so the
            // next set and query need no full path.
            RegCreateKey.Execute(null, null, globdata, "HKEY_CURRENT_USER", "Software\\Lorrevex", "", "", "");
            RegSetValue.Execute(null, null, globdata, "Current_Key", "Shade", "Dark");
            Assert.Equal("Dark", RegQueryValue.Execute(null, null, globdata, "Current_Key", "Shade"));
            RegSetValue.Execute(null, null, globdata, "HKEY_CURRENT_USER\\Software\\Lorrevex", "Colour", "Blue");
            Assert.Equal("Blue", RegQueryValue.Execute(null, null, globdata, "HKEY_CURRENT_USER\\Software\\Lorrevex", "Colour"));
            // Case is ignored when comparing the key name returned for index 1.
            Assert.Equal("Lorrevex", RegEnumKey.Execute(null, null, globdata, "HKEY_CURRENT_USER\\Software", 1), ignoreCase: true);
            RegDeleteValue.Execute(null, null, globdata, "HKEY_CURRENT_USER\\Software\\Lorrevex", "Colour");
            // Once the value is deleted, a query returns an empty string.
            Assert.Equal("", RegQueryValue.Execute(null, null, globdata, "HKEY_CURRENT_USER\\Software\\Lorrevex", "Colour"));
            RegDeleteKey.Execute(null, null, globdata, "HKEY_CURRENT_USER\\Software", "Lorrevex");
            RegCloseKeys.Execute(null, null, globdata);
            AssertError(0, "");

            // The key was deleted above, so opening it fails with error 601.
            RegOpenKey.Execute(null, null, globdata, "HKEY_CURRENT_USER", "Software\\Lorrevex", "");
            AssertError(601, "REG601");
        }


        [Fact]
        public void TextFileFunctions()
        {
            // A directory of its own keeps runs apart, and the finally block removes it.
            string dir = Path.Combine(Path.GetTempPath(), "textfiles-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "a.txt");
            try
            {
                // The returned file number identifies the file in later calls; CloseFile returns 1
                // when it succeeds.
                int id = CreateTextFile.Execute(null, null, globdata, file, "Write", "");
                PutText.Execute(null, null, globdata, id, "line one");
                PutText.Execute(null, null, globdata, id, "line two");
                Assert.Equal(1, CloseFile.Execute(null, null, globdata, id));
                id = OpenTextFile.Execute(null, null, globdata, file, "Read", "");
                // A file open for reading cannot be deleted: -1 and error 305.
                Assert.Equal(-1, DeleteFile.Execute(null, null, globdata, file));
                AssertError(305, "");
                Assert.Equal("line one", GetText.Execute(null, null, globdata, id));
                Assert.Equal("line two", GetText.Execute(null, null, globdata, id));
                // "BEGIN" rewinds the file, so the next read gives the first line again.
                PositionFile.Execute(null, null, globdata, id, "BEGIN");
                Assert.Equal("line one", GetText.Execute(null, null, globdata, id));
                CloseFile.Execute(null, null, globdata, id);
                CopyFile.Execute(null, null, globdata, file, file + ".copy");
                RenameFile.Execute(null, null, globdata, file + ".copy", file + ".renamed");
                // Copying and then renaming keeps the content equal to the original.
                Assert.Equal(File.ReadAllText(file), File.ReadAllText(file + ".renamed"));
                AssertError(0, "");

                // Creating a file that already exists fails with error 302.
                Assert.Equal(-1, CreateTextFile.Execute(null, null, globdata, file, "Write", ""));
                AssertError(302, "");
                // A blank file name fails with error 301.
                Assert.Equal(-1, CopyFile.Execute(null, null, globdata, "  ", file + ".copy"));
                AssertError(301, "");
                // This file number was closed above, so reading records error 300.
                GetText.Execute(null, null, globdata, id);
                AssertError(300, "The file number does not refer to an open file.");
            }
            finally
            {
                // The recursive delete also removes the renamed copy.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TimersMeasureOnce()
        {
            // StopTimer returns the milliseconds since StartTimer; the range allows for scheduler
            // delay, and a second stop on the same timer returns -1.
            int timer = StartTimer.Execute(null, null, globdata);
            System.Threading.Thread.Sleep(20);
            Assert.InRange(StopTimer.Execute(null, null, globdata, timer), 15, 5000);
            Assert.Equal(-1, StopTimer.Execute(null, null, globdata, timer));
        }

        [Fact]
        public void SortAndSelectFunctions()
        {
            // The descriptors below are built on these arrays, and the asserts after the sort and
            // filter read them.
            string[] names = { "B", "A", "C" };
            int[] numbers = { 2, 1, 3 };
            char[] select = { ' ', ' ', ' ' };
            RGVDescriptor rows = RGVDescriptor.GetInstance(3, false, new char[] { 'Y', 'Y', 'Y' }, 2, new PVDescriptor[] {
                PVDescriptor.GetInstance(PVDescriptor.PVTypeString, names, null, null),
                PVDescriptor.GetInstance(PVDescriptor.PVTypeInt, numbers, null, null),
                PVDescriptor.GetInstance(PVDescriptor.PVTypeChar, select, null, null) });
            // "2 D" sorts descending on column 2, and the rows move together, so the names follow
            // the numbers.
            TIRSORT.Execute(null, null, globdata, rows, "2 D");
            Assert.Equal(new[] { "C", "B", "A" }, names);
            Assert.Equal(new[] { 3, 2, 1 }, numbers);
            // After the sort "A" is in the last row, so the two rows that fail the filter get 'H'
            // and the matching row stays blank.
            TIRFLTR.Execute(null, null, globdata, rows, "1 = \"A\"");
            Assert.Equal("HH ", new string(select));
            // An 'H' selection character counts as invisible.
            Assert.True(TIRGSEL.Execute(null, null, globdata, select[0], TIRGSEL.CHECK_INVISIBLE));
            // Setting clicked on a highlighted value gives the combined clicked-and-highlighted
            // value.
            Assert.Equal(TIRGSEL.VALUE_CLICKED_HIGHLIGHTED, TIRSSEL.Execute(null, null, globdata, TIRGSEL.VALUE_HIGHLIGHTED, TIRSSEL.SET_CLICKED));
            AssertError(0, "");

            // There is no column 4, and "1 = " has no operand; both record error 154 with the
            // encountered flag.
            TIRSORT.Execute(null, null, globdata, rows, "4 A");
            AssertError(154, "TIRM154E", true);
            TIRFLTR.Execute(null, null, globdata, rows, "1 = ");
            AssertError(154, "TIRM154E", true);
        }

        [Fact]
        public void ErrorFunctionsReportTheLastCall()
        {
            // A zero divisor records 501, and the successful call after it clears the number and
            // description, so these functions report only the latest call.
            Modulus.Execute(null, null, globdata, 7, 0);
            Assert.Equal(501, GetFunctionErrorNumber.Execute(null, null, globdata));
            Assert.Equal("Modulus: The divisor is zero.", GetFunctionErrorDescription.Execute(null, null, globdata));
            Modulus.Execute(null, null, globdata, 7, 3);
            Assert.Equal(0, GetFunctionErrorNumber.Execute(null, null, globdata));
            Assert.Equal("", GetFunctionErrorDescription.Execute(null, null, globdata));
        }

        /// <summary>
        /// Reached only through Invoker: plain fields, an array for indexed access and a method
        /// that counts its calls before throwing.
        /// </summary>
        public class Target
        {
            public int count = 3;
            public int[] cells = { 1, 2, 3 };
            public string Hello(string name) { return "Hello " + name; }
            public int fails;
            public void Fail() { fails++; throw new InvalidOperationException(); }
        }

        [Fact]
        public void LateBindingCallsMethodsAndFields()
        {
            Target target = new Target();
            // The method is found by its name and parameter types.
            Assert.Equal("Hello X", Invoker.InvokeMethod(target, "Hello", globdata, new[] { typeof(string) }, new object[] { "X" }));
            Invoker.SetProperty(target, "count", globdata, 5, null);
            Assert.Equal(5, target.count);
            // With the index {1} the element is returned; with a null index, the array itself.
            Assert.Equal(2, Invoker.GetProperty(target, "cells", globdata, new[] { 1 }));
            Assert.Same(target.cells, Invoker.GetProperty(target, "cells", globdata, (int[])null));
            // "Count" reaches the field "count", so the name lookup ignores case.
            Invoker.SetProperty(target, "Count", globdata, 6, null);
            Assert.Equal(6, Invoker.GetProperty(target, "Count", globdata, (int[])null));
            // The overloads that take a context need a ProcedureStepManager built on a
            // BusinessSystemManager.
            ProcedureStepManager context = new ProcedureStepManager(new BusinessSystemManager(new WindowManager(null),
                new StartupInfo("lorrevex", "MAIN_MENU", "", false, null, null, null)));
            // The index argument makes this set cells[1] rather than the whole field.
            Invoker.SetProperty(target, "cells", globdata, 9, new object[] { 1 }, null, context);
            Assert.Equal(9, target.cells[1]);
            // The exception does not reach the test, and the check below finds no error left in
            // GlobData; fails being 1 shows the method ran once.
            Invoker.InvokeMethod(target, "Fail", globdata, new Type[0], new object[0], typeof(object), false, null, context);
            Assert.Equal(1, target.fails);
            // the application creates an object of an assembly emitted in memory by its full name
            System.Reflection.Emit.AssemblyBuilder emitted = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Emitted"), System.Reflection.Emit.AssemblyBuilderAccess.Run);
            emitted.DefineDynamicModule("Emitted").DefineType("Made", TypeAttributes.Public).CreateType();
            // The type is found through the assembly's full name, so the object comes from the
            // assembly emitted above.
            object made = Invoker.InvokeMethod(context.GetApplicationObject(), "CreateNetObject", globdata,
                new[] { typeof(string), typeof(string), typeof(string), typeof(object) }, new object[] { "C:\\lib\\emitted.dll", emitted.FullName, "Made", null });
            Assert.Equal("Made", made.GetType().Name);
            AssertError(0, "");

            // An unknown method gives null, last status "IE" and an error numbered 0 with the
            // encountered flag.
            Assert.Null(Invoker.InvokeMethod(target, "Missing", globdata, new Type[0], new object[0]));
            Assert.Equal("IE", globdata.GetErrorData().GetLastStatus());
            AssertError(0, "The method could not be invoked", true);
        }

        [Fact]
        public void CommandFunctionsReachTheStepThroughItsContext()
        {
            BusinessSystemManager bsm = new BusinessSystemManager(new WindowManager(null),
                new StartupInfo("lorrevex", "MAIN_MENU", "", false, null, null, null));
            ProcedureStepManager context = new ProcedureStepManager(bsm);
            // The step is taken from the load module and added to the context, which is how
            // TIRGCDS and TIRGCEN find it.
            ProcedureStep step = bsm.LoadModule.PstepList["MAIN_MENU", bsm.LoadModule.ExtensionTable.NameSpace];
            context.Add(step);
            StringAttr command = StringAttr.GetInstance();
            command.Set("EXAMPLE_3");
            TIRGCDS.Execute(null, context, bsm.GlobData, command);
            // The window is made after the command was disabled and still lists it, and the enable
            // call below empties the same list.
            WindowData window = step.NewWindow(0, bsm.LoadModule.PermittedValueTables);
            Assert.Equal("EXAMPLE_3", ((Command)Assert.Single(window.DisabledCommands)).Value);
            TIRGCEN.Execute(null, context, bsm.GlobData, command);
            Assert.Empty(window.DisabledCommands);
        }
    }
}
