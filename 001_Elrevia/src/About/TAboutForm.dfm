object AboutForm: TAboutForm
  Left = 300
  Top = 200
  Width = 420
  Height = 120
  Caption = 'About'
  object Label1: TLabel
    Left = 16
    Top = 24
    Caption = 'CultureInfo lists the cultures that .NET knows and shows the current ones.'
  end
end
