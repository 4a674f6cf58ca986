/*
 * Checks the ModuleManager rule that every job rests on. GotoModule disposes the current module
 * before starting the next one, while modules added with AddAdditionalModule stay until they are
 * removed one by one. Three small modules write to a shared static log, so the test can assert the
 * exact order of start and dispose calls.
 */
using System.Collections.Generic;
using System.IO;
using Basic.Managers;
using Basic.Managers.Helper;
using Host;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The rule every job rests on: module switching.
    public class FrameworkTests
    {
        /// <summary>
        /// Shared by all three module classes, and cleared at the start of the test so the order
        /// assertion sees only this test's events.
        /// </summary>
        private static readonly List<string> _log = new List<string>();

        private class FirstModule : BaseModule
        {
            protected override void _Start() { _log.Add("first start"); }
            protected override void _Dispose() { _log.Add("first dispose"); }
        }

        private class SecondModule : BaseModule
        {
            protected override void _Start() { _log.Add("second start"); }
            protected override void _Dispose() { _log.Add("second dispose"); }
        }

        private class SideModule : BaseModule
        {
            protected override void _Start() { _log.Add("side start"); }
            protected override void _Dispose() { _log.Add("side dispose"); }
        }

        [Fact]
        public void Going_to_a_module_disposes_the_current_one_and_keeps_the_additional_ones()
        {
            _log.Clear();
            ModuleManager.instance.GotoModule(typeof(FirstModule));
            ModuleManager.instance.AddAdditionalModule(typeof(SideModule));
            ModuleManager.instance.GotoModule(typeof(SecondModule));
            // Going to SecondModule disposes FirstModule before starting SecondModule, and
            // SideModule gets no dispose entry because additional modules survive a module change.
            Assert.Equal(new[] { "first start", "side start", "first dispose", "second start" }, _log);
            Assert.IsType<SecondModule>(ModuleManager.instance.currentModule);
            Assert.True(ModuleManager.instance.ExistAdditionalModule(typeof(SideModule)));
            Assert.NotNull(ModuleManager.instance.FindAdditionalModule<SideModule>());

            // Removing the additional module is the only step here that disposes it, and
            // afterwards neither the existence check nor FindAdditionalModule sees it.
            ModuleManager.instance.RemoveAdditionalModule(typeof(SideModule));
            Assert.Equal("side dispose", _log[_log.Count - 1]);
            Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(SideModule)));
            Assert.Null(ModuleManager.instance.FindAdditionalModule<SideModule>());
        }
    }
}
