object AboutForm: TAboutForm
  Left = 300
  Top = 200
  Width = 420
  Height = 120
  Caption = 'Info'
  object Label1: TLabel
    Left = 16
    Top = 24
    Caption = 'CultureInfo listet die Kulturen auf, die .NET kennt, und zeigt die aktuellen.'
  end
end
