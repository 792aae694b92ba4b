using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using System;
using System.Net.Http;
using System.Collections.Generic;
using TeltaLin.Models.json;
using System.Text.Json;
using System.Linq;
using TeltaLin.Models;
using Semi.Avalonia;
using Avalonia.Data;
using TeltaLin.DAO;
using Avalonia.Controls.Models.TreeDataGrid;
using Avalonia.Data.Converters;
using Avalonia;
using System.Collections.ObjectModel;
using TeltaLin.Models.Oper;
using System.Reflection;
using static TeltaLin.Models.json.MsgListRequestResult;

namespace TeltaLin.Views;

public partial class MainWindow : Window
{

    //UDP receiver object. Initialized when AuthWindow succeed
    private UDPListener cadReceiver;

    //jsonCall instance holding current client's call
    private jsonCall currentCallInfo;

    //jsonOperator instance holding current client's address and name
    private jsonOperator currentOper;

    //list of TlxService
    private List<jsonTlxService> services;

    //TLx services for telex vategory combobox
    private List<KindReq> tlxCategory;

    //TLx optioons for available list
    private List<KindReq> tlxOptionsList;

    //TLX services for available services
    private List<TlxService> tlxServices;

    //list of towns
    private List<TownName> townsList = new List<TownName>();

    //TLG message instance to serve pocket actions
    private jsonMessage currentMessage = null;

    //Observable collection of selected kinds of services
    private ObservableCollection<KindReq> selectedKinds = new();
    //Observable collection of these services
    private ObservableCollection<KindReq> availableKinds = new();

    //the service, selected to enroll the services for feeding ObservableCollections
    private TlxService selectedTlxService = null;

    //id of the destination town, to route telex or advertisements
    private int townId = 0;

    /*
     * list of the archive items, slected by user to work with
     */
    List<jsonArchiveItem> selectedArchiveItems = new();

    //authorization window to serve user's login and password
    AuthWindow w;

    //constructor
    public MainWindow()
    {
        // Only builds the controls; login and data loading wait for the Opened event.
        InitializeComponent();

    }

    //MainWindow was opened
    private async void MainWindow_Opened(object? sender, EventArgs e)
    {
        w = new AuthWindow();
        // Login runs as a modal dialog after the window opens, so nothing below runs until
        // AuthWindow is closed.
        await w.ShowDialog(this);
        if (!w.loggedin)
        {
            // Without a successful login the main window closes and PrepareApp is never reached.
            Close();
        }
        else
        {
            // The archive tab is shown first after login.
            tabMain.SelectedItem = tiArchive;//archive view page is selected
            //get current operator from authorization window (return parameter)
            currentOper = w.currentOper;


            //Set MainWindow Title, with operator credentials
            Title = "АРМ Оператора v" + System.Reflection.Assembly.GetEntryAssembly().GetCustomAttribute<System.Reflection.AssemblyInformationalVersionAttribute>().InformationalVersion + " - " + currentOper.name;

            //Set date range for archive
            dt1.SelectedDate = DateTime.Now;
            // Both ends of the archive date range start at the current date.
            dt2.SelectedDate = DateTime.Now;

            // Runs only after currentOper is set and the date range is filled, so preparation can
            // rely on the operator and dates.
            PrepareApp();
        }
    }

    //fills the region lists, pay queue dates and tariffs, then starts the UDP listener
    private void PrepareApp()
    {
        dtPayQueue1.SelectedDate = DateTime.Today;
        dtPayQueue2.SelectedDate = DateTime.Today;
        try
        {
            var regions = HTTPUtils.GetRequest<List<jsonRegion>>("locations/regions");
            cmbRegions.ItemsSource = regions;
            // Index 0 of the pay queue list stands for all regions (MainWindow.PayQueue.cs).
            var payRegions = new List<jsonRegion> { new jsonRegion { name = "Все регионы" } };
            payRegions.AddRange(regions);
            cmbPayQueueRegions.ItemsSource = payRegions;
            cmbPayQueueRegions.SelectedIndex = 0;
            PopulateTariffs();
        }
        catch (Exception ex)
        {
            var info = new InfoWindow(InfoWindow.Buttons.OK, InfoWindow.InfoIcon.Error)
            {
                MsgContent = ex.Message,
                MsgCaption = "Ошибка",
                Title = "Телеграммы"
            };
            info.ShowDialog(this);
        }
        UDPListener.OnState = onUDPState;
        UDPListener.OnData = onUDPData;
        UDPListener.OnError = onUDPError;
        UDPListener.Run();
    }
}
