object MainForm: TMainForm
  Left = 200
  Top = 120
  Width = 640
  Height = 480
  Caption = 'Informations culturelles'
  Menu = MainMenu
  OnCreate = FormCreate
  object MainMenu: TMainMenu
    object File1: TMenuItem
      Caption = '&Fichier'
      object Exit1: TMenuItem
        Caption = '&Quitter'
        OnClick = Exit1Click
      end
    end
    object Language1: TMenuItem
      Caption = '&Langue'
      object miEnglish: TMenuItem
        Caption = 'Anglais'
        OnClick = miLangClick
      end
      object miRussian: TMenuItem
        Caption = 'Russe'
        OnClick = miLangClick
      end
      object miGerman: TMenuItem
        Caption = 'Allemand'
        OnClick = miLangClick
      end
      object miFrench: TMenuItem
        Caption = 'Français'
        OnClick = miLangClick
      end
    end
    object About1: TMenuItem
      Caption = 'À &propos'
      OnClick = About1Click
    end
  end
  object PageControl1: TPageControl
    Align = alClient
    ActivePage = TabSheet1
    object TabSheet1: TTabSheet
      Caption = 'Cultures'
      object ListView1: TListView
        Align = alClient
        ViewStyle = vsReport
        Columns = <
          item
            Caption = 'LCID'
            Width = 50
          end
          item
            Caption = 'Nom'
            Width = 80
          end
          item
            Caption = 'Nom anglais'
            Width = 200
          end
          item
            Caption = 'ISO 639-1'
            Width = 70
          end
          item
            Caption = 'ISO 639-2'
            Width = 70
          end
          item
            Caption = 'Windows'
            Width = 70
          end>
        OnColumnClick = ListView1ColumnClick
        OnCompare = ListView1Compare
      end
    end
    object TabSheet2: TTabSheet
      Caption = 'Culture actuelle'
      object Label1: TLabel
        Left = 8
        Top = 8
        Caption = 'Culture de l''interface'
      end
      object Label2: TLabel
        Left = 24
        Top = 28
        Caption = 'LCID :'
      end
      object UserDefaultLCIDLabel: TLabel
        Left = 120
        Top = 28
      end
      object Label3: TLabel
        Left = 24
        Top = 48
        Caption = 'Nom :'
      end
      object UICultureNameLabel: TLabel
        Left = 120
        Top = 48
      end
      object Label4: TLabel
        Left = 8
        Top = 80
        Caption = 'Culture actuelle'
      end
      object Label5: TLabel
        Left = 24
        Top = 100
        Caption = 'LCID :'
      end
      object SystemDefaultLCIDLabel: TLabel
        Left = 120
        Top = 100
      end
      object Label6: TLabel
        Left = 24
        Top = 120
        Caption = 'Nom :'
      end
      object SystemCultureNameLabel: TLabel
        Left = 120
        Top = 120
      end
      object Label7: TLabel
        Left = 8
        Top = 152
        Caption = 'Culture de l''interface installée'
      end
      object Label8: TLabel
        Left = 24
        Top = 172
        Caption = 'LCID :'
      end
      object InstalledCultureLCIDLabel: TLabel
        Left = 120
        Top = 172
      end
      object Label9: TLabel
        Left = 24
        Top = 192
        Caption = 'Nom :'
      end
      object InstalledCultureNameLabel: TLabel
        Left = 120
        Top = 192
      end
    end
  end
end
