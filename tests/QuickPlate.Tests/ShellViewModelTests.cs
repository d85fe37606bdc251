/*
 * Unit tests that build ShellViewModel directly, as Bootstrapper does, and check its presets, its
 * plate editing and the Can guards that ActionCommand watches. A module initializer first points
 * the app config at a temporary copy, so a preset saved by one instance is read by the next. All
 * tests share that one copy, so a test that edits a preset writes the shipped value back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using QuickPlate.Pages;
using Xunit;

namespace QuickPlate.Tests;

/// <summary>
/// Drives ShellViewModel as Bootstrapper creates it, on a fresh copy of the shipped config file.
/// </summary>
public class ShellViewModelTests
{
    /// <summary>
    /// Points ConfigurationManager at a fresh copy of the built QuickPlate.dll.config before its first
    /// use, so that every run starts from the shipped presets.
    /// </summary>
    [ModuleInitializer]
    internal static void UseFreshConfigFile()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
        File.Copy(Path.Combine(AppContext.BaseDirectory, "QuickPlate.dll.config"), path);
        // This has to run before ConfigurationManager first reads the config, which is why it is a
        // module initializer and not a test constructor.
        AppContext.SetData("APP_CONFIG_FILE", path);
    }

    [Fact]
    public void PresetsLoadFromTheShippedConfig()
    {
        var vm = new ShellViewModel();

        Assert.Equal(new[] { "京A", "沪B", "粤B" }, new[] { vm.Ys1, vm.Ys2, vm.Ys3 });
    }

    [Fact]
    public void EditedPresetIsSavedAndShownAtTheNextStart()
    {
        var vm = new ShellViewModel();
        vm.Ys2 = "川A";

        var next = new ShellViewModel();
        Assert.Equal("川A", next.Ys2);
        // Restores the shipped value so PresetsLoadFromTheShippedConfig still passes, whatever
        // order the tests run in.
        next.Ys2 = "沪B";
    }

    [Fact]
    public void PresetPressAppendsToThePlate()
    {
        var vm = new ShellViewModel();

        vm.InputPlateNo(vm.Ys1);
        vm.InputPlateNo("12345");

        Assert.Equal("京A12345", vm.CarPlateNo);
    }

    [Fact]
    public void ClearAndBackspaceEditThePlateAndGuardTheButtons()
    {
        var vm = new ShellViewModel();
        Assert.False(vm.CanClearPlate || vm.CanBackspacePlate || vm.CanSendMsg);
        vm.BackspacePlate();
        Assert.Equal(string.Empty, vm.CarPlateNo);

        var raised = new List<string?>();
        vm.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
        vm.InputPlateNo("京A1");
        // Order is checked too: the three guards are raised before CarPlateNo itself.
        Assert.Equal(new[] { "CanClearPlate", "CanBackspacePlate", "CanSendMsg", "CarPlateNo" }, raised);
        Assert.True(vm.CanClearPlate && vm.CanBackspacePlate && vm.CanSendMsg);

        vm.BackspacePlate();
        Assert.Equal("京A", vm.CarPlateNo);
        vm.ClearPlate();
        Assert.Equal(string.Empty, vm.CarPlateNo);
        Assert.False(vm.CanClearPlate || vm.CanBackspacePlate || vm.CanSendMsg);
    }

    [Fact]
    public void SendWithoutTheWeighingProgramLeavesThePlate()
    {
        var vm = new ShellViewModel();
        vm.InputPlateNo("京A12345");
        var raised = new List<string?>();
        vm.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

        // With the weighing program not running, sending must leave the plate as it is and raise
        // no notification.
        vm.SendMsg();

        Assert.Equal("京A12345", vm.CarPlateNo);
        Assert.Empty(raised);
    }
}
