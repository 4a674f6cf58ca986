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
    // The rules every job rests on: the start through the host, module switching, notifications.
    public class FrameworkTests
    {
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

        private class CountCmd : SimpleCommand
        {
            public override void Execute(INotification notification) { _log.Add("cmd " + GetHashCode() + " " + notification.Body); }
        }

        [Fact]
        public void The_host_starts_Main_which_builds_the_scene_and_the_engine_and_reads_the_version()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(3);
                Assert.NotNull(Scene.Instance.uiLayer2D);
                Assert.NotNull(Scene.Instance.uiCamera2D.GetComponent<UICamera>());
                Assert.NotNull(Engine.Instance);
                Assert.Equal(1, Engine.Instance.versionManager.version.versionValue);
                Assert.NotNull(Engine.Instance.versionManager.shouldLoadBundles);
            }
        }

        [Fact]
        public void Going_to_a_module_disposes_the_current_one_and_keeps_the_additional_ones()
        {
            _log.Clear();
            ModuleManager.instance.GotoModule(typeof(FirstModule));
            ModuleManager.instance.AddAdditionalModule(typeof(SideModule));
            ModuleManager.instance.GotoModule(typeof(SecondModule));
            Assert.Equal(new[] { "first start", "side start", "first dispose", "second start" }, _log);
            Assert.IsType<SecondModule>(ModuleManager.instance.currentModule);
            Assert.True(ModuleManager.instance.ExistAdditionalModule(typeof(SideModule)));
            Assert.NotNull(ModuleManager.instance.FindAdditionalModule<SideModule>());

            ModuleManager.instance.RemoveAdditionalModule(typeof(SideModule));
            Assert.Equal("side dispose", _log[_log.Count - 1]);
            Assert.False(ModuleManager.instance.ExistAdditionalModule(typeof(SideModule)));
            Assert.Null(ModuleManager.instance.FindAdditionalModule<SideModule>());
        }

        [Fact]
        public void A_notification_reaches_the_mediator_that_lists_it_and_runs_its_command_anew_each_time()
        {
            using (GameHost host = new GameHost(TextWriter.Null))
            {
                host.Start();
                host.Frames(2);
                ModuleManager.instance.AddAdditionalModule(typeof(UIModule));
                Facade.Instance.SendNotification(UINotes.SHOW_ALERT, "hello");
                host.Frames(1);
                Assert.Contains("\"hello\"", host.Show("GUI_Alert"));

                _log.Clear();
                Facade.Instance.RegisterCommand("COUNT", typeof(CountCmd));
                Facade.Instance.SendNotification("COUNT", 1);
                Facade.Instance.SendNotification("COUNT", 2);
                Facade.Instance.RemoveCommand("COUNT");
                Facade.Instance.SendNotification("COUNT", 3);
                ModuleManager.instance.RemoveAdditionalModule(typeof(UIModule));
                Assert.Equal(2, _log.Count);
                Assert.EndsWith(" 1", _log[0]);
                Assert.EndsWith(" 2", _log[1]);
                Assert.NotEqual(_log[0].Split(' ')[1], _log[1].Split(' ')[1]);
            }
        }
    }
}
