/*
 * Checks the menu and tree-node base types: a menu command runs its action, a child command still
 * runs its own closure after a garbage collection, and a node refuses blank names and icons and
 * takes its output from the locator.
 */
using System;
using System.Runtime.CompilerServices;
using ElvaTia.Extends;
using ElvaTia.Model;
using Xunit;

namespace ElvaTia.Tests
{
    public class HostModelTests
    {
        private class Node : NodeItemBase
        {
            public Node(string name) : base(name) { }
            /// <summary>
            /// Exposes the protected OutputMessage so the test can compare it.
            /// </summary>
            public IOutputMessage Output => OutputMessage;
        }

        [Fact]
        public void MenuCommandRunsItsAction()
        {
            bool ran = false;
            var menu = new MenuItemBase("Export", () => ran = true);
            menu.Command.Execute(null);
            Assert.True(ran);
        }

        /// <summary>
        /// Kept out of line so that, once it returns, only the menu holds the closures when the
        /// test collects garbage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MenuItemBase MenuWithClosureChild(int[] runs)
        {
            var menu = new MenuItemBase("Add");
            for (int i = 0; i < 2; i++)
            {
                // A copy per pass gives each closure its own index; capturing i would leave both
                // at 2.
                int index = i;
                menu.AddChildMenuItem("Channel " + i, () => runs[index]++, true);
            }
            return menu;
        }

        [Fact]
        public void ChildCommandKeepsItsClosureAndRunsIt()
        {
            var runs = new int[2];
            var menu = MenuWithClosureChild(runs);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            menu.Children[1].Command.Execute(null);
            // Only the second child ran, and it ran once.
            Assert.Equal(new[] { 0, 1 }, runs);
        }

        [Fact]
        public void NodeRefusesBlankNamesAndIconsAndTakesItsOutputFromTheLocator()
        {
            var output = new TestOutput();
            TestLocator.Use(output);
            var node = new Node("Project");
            Assert.Same(output, node.Output);
            Assert.Throws<Exception>(() => node.DisplayName = "");
            Assert.Throws<Exception>(() => node.DisplayName = "   ");
            Assert.Throws<Exception>(() => node.Icon = " ");
            Assert.Equal("Project", node.DisplayName);
        }
    }
}
