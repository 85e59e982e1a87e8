/*
 * Checks that the shell loads a module from a second assembly and that the module's pieces reach
 * the UI. TestExportModule hands over three types: a registration that binds Greeter to IGreeter
 * as a singleton, a module that adds a "Hello" command to the Tools menu, and a plain type that
 * must stay in the exports. Each test calls ServiceManager.Initialize with the program's assembly
 * and this one before doing anything else, and most then build a MainWindow. The layout tests move
 * splitters with Drag, and the last test runs Program.Main on a captured console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;
using Xunit;

namespace SytaTor.Tests.Shell
{
    public interface IGreeter { }
    public class Greeter : IGreeter { }

    public class TestExportModule : IExportModule
    {
        /// <summary>
        /// All three types are checked later: the registration through resolving IGreeter, the
        /// module by appearing exactly once, and TestToolWindow by staying in
        /// ServiceManager.Exports.
        /// </summary>
        public IEnumerable<Type> GetExports() => new[] { typeof(TestRegistration), typeof(TestModule), typeof(TestToolWindow) };
    }

    /// <summary>
    /// The singleton registration is why the first test expects the ServiceManager's IGreeter and
    /// one from a container for a fresh GUID to be the same instance.
    /// </summary>
    [IocRegistration]
    internal class TestRegistration : IIocModuleRegistration
    {
        public void Register(IIocContainerBuilder builder) => builder.RegisterSingletone<Greeter, IGreeter>();
    }

    public class TestToolWindow { }

    /// <summary>
    /// The command and its handlers are matched by the pair "Hello" and "Test", so both calls below
    /// must use the same two strings.
    /// </summary>
    [Module("6F1C3E1A-2B7D-4C55-9E3A-0D3C1F2A4B5C", false)]
    internal class TestModule : ModuleBase
    {
        /// <summary>
        /// Static, so a test can read it without the module instance; the test compares against the
        /// value it read before clicking instead of assuming zero.
        /// </summary>
        public static int Invoked;
        /// <summary>
        /// Read by the status handler each time the command's state is queried; the menu test sets
        /// it to false and restores it in a finally block so later tests see the command enabled.
        /// </summary>
        public static bool Enabled = true;

        public override void RegisterCommands(ICommandsIntegration commands)
        {
            commands.AddGroup("Test");
            // "Say hello" is the text the menu test looks up under "&Tools".
            commands.Add("Hello", "Test", "Tools", "Say hello", "Says hello", -1);
            ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "Hello", "Test", "ToolsMenu", 10);
        }

        public override void Attach(IShellIntegration shellIntegration)
        {
            base.Attach(shellIntegration);
            // The first delegate runs when the command executes and increments Invoked; the second
            // runs when status is asked and copies Enabled onto the command.
            CommandTarget.RegisterCommandHandlers("Hello", "Test",
                (ICommand command, ref CommandStatus status, object instance) => Invoked++,
                (ICommand command, ref CommandStatus status, object instance) => command.Enabled = Enabled);
        }
    }

    public class ModuleLoadingTests : IsolatedSettings
    {
        [Fact]
        public void ExportedRegistrationResolves_OtherExportsAreKept()
        {
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly, typeof(TestModule).Assembly);
            // The GUID is new and was never registered, yet it must give the same instance as the
            // shell's own service, so the singleton is shared across containers.
            Assert.Same(ServiceManager.GetService<IGreeter>(), ServiceManager.GetContainer(Guid.NewGuid()).Resolve<IGreeter>());
            Assert.Contains(typeof(TestToolWindow), ServiceManager.Exports);
            Assert.Single(ServiceManager.Modules.OfType<TestModule>());
        }

        [Fact]
        public void ModuleCommandReachesTheMenuAndRunsItsHandler()
        {
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly, typeof(TestModule).Assembly);
            using (var window = new MainWindow())
            {
                // Menu texts keep their mnemonic ampersand, so the match has to include it.
                var tools = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "&Tools");
                var hello = tools.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Say hello");
                int before = TestModule.Invoked;
                // The test asserts right after the click, so it expects the handler to run
                // synchronously inside PerformClick.
                hello.PerformClick();
                Assert.Equal(before + 1, TestModule.Invoked);

                TestModule.Enabled = false;
                try
                {
                    // Opening the drop-down is the point where the test expects item states to be
                    // refreshed from the status handler, which is why Enabled is asserted only
                    // afterwards.
                    tools.ShowDropDown();
                    Assert.False(hello.Enabled);
                    tools.HideDropDown();
                }
                finally
                {
                    TestModule.Enabled = true;
                }
            }
        }

        [Fact]
        public void RightPanelHiddenUntilShown_DocumentsKeepAThirdOfTheWidth()
        {
            // The test calls this tool window "assistant" and expects it to be hidden until it is
            // shown explicitly.
            var assistant = new Guid("24807753-6BA9-4D2C-817C-B960D91B4B30");
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly, typeof(TestModule).Assembly);
            using (var window = new MainWindow())
            {
                window.Show();
                Assert.False(ServiceManager.ToolWindows.Find(assistant).Visible);
                ServiceManager.ToolWindows.Show(assistant);
                // The Database Explorer's panel widens to half the window.
                ServiceManager.ToolWindows.Show(new Guid("3B0E9F4C-6D2A-4C8E-A7F1-5E9D2C4B8A10"));
                // The second argument is the failure message, so a failing run shows both widths;
                // with a client width of 1200, the documents must keep at least 400.
                Assert.True(window.Documents.Width >= window.ClientSize.Width / 3, window.Documents.Width + " of " + window.ClientSize.Width);
            }
        }

        /// <summary>
        /// The explorer's panel narrows to its splitter's minimum and the Session Manager's grows, past
        /// the hidden panels (the assistant's, the Output, the Error List).
        /// </summary>
        [Fact]
        public void HiddenPanelsDontBoundTheSplitters()
        {
            ServiceManager.Initialize(IdeType.Standalone, typeof(Program).Assembly, typeof(TestModule).Assembly);
            using (var window = new MainWindow())
            {
                window.Show();
                // The explorer is the only left-docked TabControl, and its splitter is the only
                // left-docked Splitter.
                Control explorer = window.Controls.OfType<TabControl>().Single(t => t.Dock == DockStyle.Left);
                // Dragging 300 pixels left is meant to overshoot, so the width should stop at the
                // splitter's minimum of 25 and not follow the mouse.
                Drag(window.Controls.OfType<Splitter>().Single(s => s.Dock == DockStyle.Left), -300, 0);
                Assert.Equal(25, explorer.Width);

                ServiceManager.ToolWindows.Show(new Guid("8BFD8DCF-49E0-428b-A443-365F82C567F3"));
                // Hidden panels dock at the bottom too, so only the visible bottom TabControl is
                // taken.
                Control sessions = window.Controls.OfType<TabControl>().Single(t => t.Dock == DockStyle.Bottom && t.Visible);
                int height = sessions.Height;
                Drag(window.Controls.OfType<Splitter>().Single(s => s.Dock == DockStyle.Bottom), 0, -200);
                // An upward drag of 200 must grow the panel by exactly 200, so no hidden panel may
                // cap it.
                Assert.Equal(height + 200, sessions.Height);
            }
        }

        /// <summary>
        /// Splitter's mouse handlers are protected, so they are called through reflection in order:
        /// press at (0, 0), then move and release at (x, y) with the left button. The splitter
        /// therefore sees one drag by (x, y) relative to where it was pressed.
        /// </summary>
        private static void Drag(Splitter splitter, int x, int y)
        {
            foreach (string name in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
            {
                typeof(Splitter).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(splitter, new object[] { new MouseEventArgs(MouseButtons.Left, 1, name == "OnMouseDown" ? 0 : x, name == "OnMouseDown" ? 0 : y, 0) });
            }
        }

        [Fact]
        public void UnknownConsoleCommandPrintsUsage()
        {
            var output = new StringWriter();
            var previous = Console.Out;
            // The previous writer is kept so the finally block can restore it; otherwise a failed
            // assertion would leave later tests writing into this StringWriter.
            Console.SetOut(output);
            try
            {
                Assert.Equal((int)ErrorCodes.UsageError, Program.Main(new[] { "/nosuch" }));
            }
            finally
            {
                Console.SetOut(previous);
            }
            Assert.Contains("Usage:", output.ToString());
            // After Main runs, the shell reports IdeType.Cmd, even though the other tests in this
            // class initialize it as Standalone.
            Assert.Equal(IdeType.Cmd, ServiceManager.Shell.IdeType);
        }
    }
}
