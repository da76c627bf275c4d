-- Schema of every table named by the FluentNHibernate maps in SyveVio.Dominio/Mapeamento.
-- Table and column names follow the maps. Only primary keys are NOT NULL; no foreign keys.
-- Enum properties mapped without CustomType are stored by their member NAME (varchar);
-- those with CustomType store the number (smallint).
-- GeneratedBy.Native() is an identity on the PostgreSQL dialect: those keys are serial columns,
-- whose sequences start at 1000 (end of file), so seeded rows can use small ids.
-- Length(int.MaxValue) strings are unbounded varchar (NHibernate takes them for varchar, not text).
-- NHibernate's SchemaValidator still flags two things that are right here: every numeric column
-- (PostgreSQL reports "numeric", the dialect expects "decimal(p, s)") and the two configuracao_filial
-- columns whose map names end with a space (it looks the name up with the space).

-- ====================================================================================================
-- Pessoas: companies, branches and their settings, entities (customers, suppliers), places
-- ====================================================================================================

create table cidade (
    id_cidade serial not null,
    nome      varchar(80),
    id_ibge   varchar(8),
    uf        varchar(2),
    primary key (id_cidade)
);

create table configuracao_filial (
    id_filial                               smallint not null,
    id_endereco_estoque_vendas              integer,
    tipo_preco_venda                        smallint,
    codigo_regime_tributario                smallint,
    situacao_tributaria_pis                 smallint,
    aliquota_pis                            numeric(5,2),
    situacao_tributaria_cofins              smallint,
    aliquota_cofins                         numeric(5,2),
    alterna_preco_varejo_atacado            boolean,
    horario_verao_ativado                   boolean,
    mensagem_cupom_fiscal                   varchar(80),
    id_regra_tributacao                     smallint,
    id_situacao_tributaria_simples_nacional smallint,
    aliquota_icms_simples_nacional          numeric(5,2),
    tipo_tef                                smallint,
    cupom_mania_ativo                       boolean,
    forcar_identificacao_cliente_pdv        boolean,
    minas_legal_ativo                       boolean,
    cod_regra_inc_tributaria                smallint,
    cod_metodo_apropr_credito               smallint,
    cod_tipo_contrib_apurada                smallint,
    cod_criterio_escrituracao               smallint,
    usar_campo_observacao                   boolean,
    texto_campo_observacao                  varchar(500),
    tipo_mensagem_promocional               smallint,
    concessaocreditodf                      boolean,  -- mixed case in the map, unquoted
    formato_impressao                       smallint,
    ambiente                                smallint,
    arquivo_certificado_digital             varchar(255),
    senha_certificado_digital               varchar(80),
    versao                                  smallint,
    imagem_logo                             bytea,
    email_nfe_automatico                    boolean,
    texto_padrao_email_nfe                  text,
    texto_observacao_item_icms_st           varchar(500),
    ambiente_servico                        smallint,
    consultar_num_serie_pdv                 boolean,
    enquadramento_simples_nacional          smallint,
    id_local_estoque_consignacao            smallint,
    id_local_estoque_loja_virtual           smallint,
    id_local_estoque_pedido_venda           smallint,
    id_local_ordem_servico                  smallint,
    aliquota_servico                        numeric(5,2),
    url_n49                                 varchar(255),
    merchant_id                             varchar(255),
    token                                   varchar(255),
    ultimo_nsu_nfe_destinada                bigint,
    token_api_umovme                        varchar(200),
    url_api_umovme                          varchar(200),  -- the map names it "url_api_umovme " (trailing space); NHibernate writes it unquoted
    integrar_forca_vendas                   boolean,  -- the map names it "integrar_forca_vendas " (trailing space); NHibernate writes it unquoted
    controlar_estoque_pdv                   boolean,  -- empty column name in the map: the property name, unquoted
    login_inicial                           boolean,  -- empty column name in the map: the property name, unquoted
    habilitar_controle_mesas                boolean,
    percentual_taxa_servico                 numeric(7,4),
    gerar_numero_comandas                   boolean,
    imprimir_fechamento_concluir            boolean,
    numero_maximo_comanda                   smallint,
    local_entrega_automatico_delivery       smallint,
    imprimir_delivery_fechamento            boolean,
    id_modelo_documento_servico             smallint,
    primary key (id_filial)
);

create table empresa (
    id_empresa smallint not null,
    nome       varchar(80),
    primary key (id_empresa)
);

create table entidade (
    id_entidade                    serial not null,
    tipo_entidade                  varchar(255),  -- enum, stored by name
    nome                           varchar(80),
    data_hora_cadastro             timestamp,
    id_usuario_alteracao           smallint,
    data_hora_alteracao            timestamp,
    logradouro                     varchar(80),
    numero_endereco                varchar(7),
    bairro                         varchar(80),
    complemento                    varchar(80),
    cep                            varchar(8),
    site                           varchar(80),
    observacao                     varchar(512),
    id_potencial                   smallint,
    flag_fornecedor                boolean,
    flag_guia                      boolean,
    flag_transportadora            boolean,
    flag_funcionario               boolean,
    situacao_replicacao_multiloja  smallint,
    limite_credito                 numeric(12,2),
    flag_contador                  boolean,
    num_insc_crc                   varchar(50),
    fone1_ddd                      varchar(2),
    fone1_numero                   varchar(18),
    fone_comercial_ddd             varchar(2),
    fone_comercial_numero          varchar(18),
    email_principal                varchar(100),
    codigo_importacao              varchar(200),  -- mixed case in the map, unquoted
    ativo                          boolean,  -- mixed case in the map, unquoted
    receber_email_promocao         boolean,
    celular_ddd                    varchar(255),
    celular_numero                 varchar(255),
    celular_whatsapp               boolean,
    horario_atendimento_inicio     time,
    horario_atendimento_fim        time,
    tempo_atendimento_profissional integer,
    imagem                         bytea,
    cadastro_incompleto            boolean,
    funcao_funcionario             varchar(100),
    id_loja_virtual                integer,
    flag_profissional              boolean,
    flag_cliente                   boolean,
    exibir_agenda                  boolean,
    id_forca_vendas                integer,
    valor_pontuacao                numeric(12,2),
    quantidade_pontos              numeric(12,2),
    valor_faixa_pontuacao          numeric(12,2),
    valor_sobra_acumulado          numeric(12,2),
    periodo_limite_compra          smallint,
    valor_limite_compra            numeric(19,5),
    cobrar_juros_recebimento       boolean,
    cobrar_multa_recebimento       boolean,
    id_usuario_cadastro            smallint,
    id_cidade                      integer,
    id_vendedor_padrao             smallint,
    id_transportadora_padrao       integer,
    primary key (id_entidade)
);

create table entidade_filial (
    id_entidade_filial serial not null,
    id_entidade        integer,
    id_filial          smallint,
    primary key (id_entidade_filial)
);

create table filial (
    id_filial               smallserial not null,
    codigo_filial           smallint,
    razao_social            varchar(80),
    nome_fantasia           varchar(80),
    apelido                 varchar(80),
    cnpj                    varchar(14),
    ie                      varchar(255),
    logradouro              varchar(80),
    endereco_numero         varchar(7),
    complemento             varchar(80),
    bairro                  varchar(80),
    cep                     varchar(8),
    fone1_ddd               varchar(2),
    fone1_numero            varchar(18),
    fone2_ddd               varchar(2),
    fone2_numero            varchar(18),
    site                    varchar(80),
    email                   varchar(100),
    im                      varchar(255),
    suframa                 varchar(255),
    id_perfil_sped          smallint,
    tipo_atividade          smallint,
    cnpj_portal             boolean,
    id_csc                  varchar(255),
    csc                     varchar(255),
    imagem_logo             bytea,
    nome_certificado        varchar(255),
    hora_atendimento_inicio time,
    hora_atendimento_fim    time,
    id_empresa              smallint,
    id_cidade               integer,
    primary key (id_filial)
);

create table pais (
    id_pais smallserial not null,
    nome    varchar(80),
    id_ibge varchar(8),
    primary key (id_pais)
);

create table pessoa_fisica (
    id_entidade     integer not null,
    cpf             varchar(11),
    rg              varchar(255),
    data_nascimento timestamp,
    sexo            smallint,
    ie              varchar(255),
    indicador_ie    integer,
    nome_mae        varchar(255),
    nome_pai        varchar(255),
    primary key (id_entidade)
);

create table pessoa_juridica (
    id_entidade   integer not null,
    cnpj          varchar(14),
    ie            varchar(255),
    nome_fantasia varchar(80),
    suframa       varchar(255),
    indicador_ie  integer,
    primary key (id_entidade)
);

create table uf (
    uf            varchar(2) not null,
    nome          varchar(80),
    id_ibge       varchar(8),
    fundo_pobreza numeric(19,5),
    id_pais       smallint,
    primary key (uf)
);

-- ====================================================================================================
-- Sistema: users and permissions, printers, scales, activation, general parameters
-- ====================================================================================================

create table ativacao (
    id_ativacao     serial not null,
    codigo_ativacao varchar,  -- Length(int.MaxValue) in the map
    primary key (id_ativacao)
);

create table balancas (
    id_balanca serial not null,
    descricao  varchar(255),
    url        varchar(255),
    codigo     integer,
    primary key (id_balanca)
);

create table impressoras (
    id_impressora     serial not null,
    descricao         varchar(255),
    nome_impressora   varchar(255),
    porta             varchar(255),
    endereco_rede     varchar(255),
    tipo_comunicacao  varchar(255),  -- enum, stored by name
    modelo_impressora varchar(255),  -- enum, stored by name
    principal         boolean,
    primary key (id_impressora)
);

create table parametros_gerais_sistema (
    chave                               smallint not null,
    host_servidor_email                 varchar(60),
    porta_servidor_email                integer,
    conta_autenticacao_servidor_email   varchar(80),
    senha_autenticacao_servidor_email   varchar(64),
    modo_operacao_pdv                   smallint,
    host_servidor_central               varchar(60),
    database_servidor_central           varchar(60),
    usuario_servidor_central            varchar(60),
    senha_servidor_central              varchar(64),
    data_ultima_sincronizacao           timestamp,
    situacao_sincronizacao              smallint,
    situacao_link_remoto                smallint,
    porta_servidor_central              integer,
    caminho_ixledor_remoting            varchar(60),
    host_servidor_tef                   varchar(60),
    porta_servidor_tef                  integer,
    database_labeltec                   varchar(60),
    usuario_labeltec                    varchar(60),
    senha_labeltec                      varchar(60),
    database_reportec                   varchar(60),
    usuario_reportec                    varchar(60),
    senha_reportec                      varchar(60),
    range_produtos_reduzidos_inicial    integer,
    range_produtos_reduzidos_final      integer,
    data_ultima_sincronizacao_multiloja timestamp,
    situacao_sincronizacao_multiloja    smallint,
    operacao_multiloja                  boolean,
    autenticacao_segura_email           boolean,
    identificador_produto_pesavel       smallint,
    caracteres_codigo_produto_balanca   smallint,
    tipo_informacao_etiqueta_balanca    smallint,
    hash_md5_paf_ecf                    varchar(32),
    pre_venda_ativo                     boolean,
    pedido_venda_ativo                  boolean,
    porta_imporessora_etiqueta          varchar(20),
    lauoyt_etiqueta_padrao              varchar,  -- Length(int.MaxValue) in the map
    data_validade_sistema               timestamp,
    contrasenha_portal                  varchar(60),
    integra_modamix                     boolean,
    solicitar_backup_ao_fechar          boolean,
    caminho_padrao_backup               varchar(500),
    integracao_loja_virtual_macro       boolean,
    api_key                             varchar(255),
    url_macro                           varchar(255),
    primary key (chave)
);

create table permissao_acesso_perfil_usuario (
    id_perfil_usuario         smallint not null,
    id_permissao_acesso       varchar(255) not null,
    id_valor_permissao_acesso smallint,
    primary key (id_perfil_usuario, id_permissao_acesso)
);

create table usuario (
    id_usuario                        smallint not null,
    login                             varchar(10),
    nome                              varchar(40),
    ativo                             boolean,
    senha                             varchar(32),
    id_ultimo_correio_eletronico_lido integer,
    id_perfil_usuario                 smallint,
    vendedor                          boolean,
    email                             varchar(80),
    tecnico                           boolean,
    id_filial_trabalho                smallint,
    id_entidade                       integer,
    primary key (id_usuario)
);

create table usuario_filial (
    id_usuario smallint not null,
    id_filial  smallint not null,
    primary key (id_usuario, id_filial)
);

create table usuario_impressora (
    id_usuario_impressora serial not null,
    principal             boolean,
    id_setor              integer,
    id_impressora         integer,
    id_usuario            smallint,
    primary key (id_usuario_impressora)
);

-- ====================================================================================================
-- Logistica: products, variants, barcodes, hierarchy, units, stock; point-of-sale operations
-- ====================================================================================================

create table cadastro_logistico_produto (
    id_produto              integer not null,
    sigla_unidade_logistica varchar(20) not null,
    multiplicador           numeric(19,5),
    inativo                 boolean,
    id_unidade_medida       smallint,
    primary key (id_produto, sigla_unidade_logistica)
);

create table classificacao_produto (
    id_classificacao smallserial not null,
    descricao        varchar(255),
    inativo          boolean,
    primary key (id_classificacao)
);

create table documento_estoque (
    id_documento_estoque               serial not null,
    id_cme                             smallint,
    id_filial                          smallint,
    id_local_estoque                   smallint,
    data_hora_geracao                  timestamp,
    estornado                          boolean,
    data_hora_estorno                  timestamp,
    historico                          varchar(255),
    observacao                         varchar(255),
    operacao                           varchar(255),  -- enum, stored by name
    id_documento_estoque_estorno       integer,
    id_documento_estoque_contrapartida integer,
    motivo_estorno                     varchar(255),
    situacao_replicacao_multiloja      smallint,
    id_local_estoque_contrapartida     smallint,
    id_usuario_geracao                 smallint,
    id_usuario_estorno                 smallint,
    primary key (id_documento_estoque)
);

create table endereco_estoque (
    id_endereco_estoque serial not null,
    id_filial           smallint,
    descricao           varchar(255),
    id_local_estoque    smallint,
    codigo_composto     varchar(255),
    nivel1              smallint,
    nivel2              smallint,
    nivel3              smallint,
    nivel4              smallint,
    nivel5              smallint,
    inativo             boolean,
    primary key (id_endereco_estoque)
);

create table hierarquia_produto (
    id_hierarquia_produto       varchar(255) not null,
    nome                        varchar(255),
    id_hierarquia_produto_pai   varchar(255),
    sequencia                   smallint,
    id_loja_virtual             integer,
    situacao_loja_virtual       varchar(255),  -- enum, stored by name
    cor_padrao_hierarquia       varchar(80),
    cor_padrao_texto_hierarquia varchar(80),
    quantidade_partes           smallint,
    integrar                    boolean,
    id_local_impressao          integer,
    id_setor                    integer,
    primary key (id_hierarquia_produto)
);

create table item_classificacao_produto (
    id_item          smallserial not null,
    descricao        varchar(255),
    inativo          boolean,
    id_classificacao smallint,
    primary key (id_item)
);

create table item_documento_estoque (
    id_documento_estoque               integer not null,
    sequencia_item                     integer not null,
    id_variacao                        integer,
    codigo_sinonimo                    varchar(255),
    quantidade_secundaria              numeric(12,3),
    sigla_unidade_logistica_secundaria varchar(20),
    quantidade_primaria                numeric(12,3),
    sigla_unidade_logistica            varchar(20),
    id_endereco_estoque                integer,
    valor_unitario                     numeric(19,5),
    valor_total                        numeric(19,5),
    numero_serie                       varchar(30),
    id_endereco_estoque_contrapartida  integer,
    id_produto                         integer,
    primary key (id_documento_estoque, sequencia_item)
);

create table item_operacao_pdv (
    id_item_operacao_pdv               serial not null,
    id_variacao                        smallint,
    codigo_barras                      varchar(50),
    id_situacao_tributaria_icms        smallint,
    sigla_unidade_logistica_secundaria varchar(20),
    quantidade_secundaria              numeric(12,3),
    sigla_unidade_logistica_primaria   varchar(20),
    quantidade_primaria                numeric(12,3),
    valor_unitario_bruto               numeric(12,2),
    valor_unitario_liquido             numeric(12,2),
    valor_total_liquido                numeric(12,2),
    id_usuario_vendedor                smallint,
    cancelado                          boolean,
    string_ecf                         varchar(128),
    valor_desconto                     numeric(12,2),
    valor_acrescimo                    numeric(12,2),
    id_usuario_desconto                smallint,
    id_motivo_desconto                 smallint,
    aliquota_icms                      numeric(5,2),
    preco_custo                        numeric(12,2),
    id_produto_original                integer,
    id_variacao_original               smallint,
    item                               smallint,
    valor_ajuste                       numeric(12,2),
    codigo_totalizador_imposto_ecf     varchar(7),
    id_item_pre_venda                  integer,
    numero_dav                         integer,
    numero_serie                       varchar(30),
    id_promocao                        smallint,
    id_nop                             smallint,
    id_operacao                        integer,
    id_produto                         integer,
    primary key (id_item_operacao_pdv)
);

create table local_estoque (
    id_filial               smallint not null,
    id_local_estoque        smallint not null,
    nome                    varchar(255),
    cfg_controlar_enderecos boolean,
    cfg_niveis_endereco     smallint,
    cfg_aceita_negativo     boolean,
    primary key (id_filial, id_local_estoque)
);

create table marca_produto (
    id_marca_produto smallserial not null,
    nome             varchar(255),
    marca_propria    boolean,
    cod_marca        smallint,
    id_loja_virtual  integer,
    primary key (id_marca_produto)
);

create table operacao_pdv (
    id_operacao                       serial not null,
    id_usuario                        smallint,
    id_ecf                            smallint,
    id_nota_fiscal                    integer,
    data_movimento                    timestamp,
    sequencia                         smallint,
    data_hora_inicio                  timestamp,
    data_hora_termino                 timestamp,
    coo                               integer,
    valor_ajuste                      numeric(12,2),
    operacao                          smallint,
    cancelado                         smallint,
    id_usuario_cancelamento           smallint,
    data_hora_cancelamento            timestamp,
    motivo_cancelamento               varchar(60),
    id_usuario_lancamento             smallint,
    data_hora_lancamento              timestamp,
    motivo_lancamento                 varchar(60),
    efetivacao_estoque                boolean,
    efetivacao_financeiro             boolean,
    id_usuario_desconto               smallint,
    id_motivo_desconto                smallint,
    valor_desconto_subtotal           numeric(12,2),
    situacao_replicacao               smallint,
    situacao_processamento            smallint,
    tipo_preco_venda                  smallint,
    id_usuario_alternacao_preco_venda smallint,
    cpf_cliente                       varchar(11),
    cnpj_cliente                      varchar(14),
    nome_cliente                      varchar(60),
    endereco_cliente                  varchar(150),
    id_entidade_guia                  integer,
    numero_fabricacao_ecf             varchar(20),
    mf_adicional                      varchar(1),
    tipo_ecf                          varchar(7),
    marca_ecf                         varchar(20),
    ccf                               integer,
    data_hora_inicio_ecf              timestamp,
    numero_proprietario_ecf           smallint,
    modelo_ecf                        varchar(20),
    id_tabela_preco                   smallint,
    situacao_replicacao_multiloja     smallint,
    numero_sequencial_ecf             smallint,
    data_hora_software_ecf            timestamp,
    versao_software_ecf               varchar(10),
    chave_nfce                        varchar(44),
    modelo_nf                         varchar(3),
    id_operacao_referenciada          integer,
    tipo_fidelidade                   smallint,
    valor_usado_fidelidade            numeric(19,5),
    id_usuario_vendedor               smallint,
    id_filial                         smallint,
    id_entidade                       integer,
    primary key (id_operacao)
);

create table produto (
    id_produto                               serial not null,
    nome                                     varchar(255),
    situacao                                 smallint,
    id_usuario_cadastro                      smallint,
    data_hora_cadastro                       timestamp,
    id_usuario_alteracao                     smallint,
    data_hora_alteracao                      timestamp,
    tipo_variacao                            smallint,
    id_tabela_variacao_a                     smallint,
    id_tabela_variacao_b                     smallint,
    referencia_interna_produto               varchar(255),
    preco_custo                              numeric(19,5),
    preco_aquisicao                          numeric(19,5),
    preco_venda                              numeric(19,5),
    preco_venda_atacado                      numeric(19,5),
    cod_mercadoria                           integer,
    id_ncm                                   varchar(255),
    tributacao_pis_diferenciada              boolean,
    id_situacao_tributaria_pis               smallint,
    aliquota_pis                             numeric(19,5),
    tributacao_cofins_diferenciada           boolean,
    id_situacao_tributaria_cofins            smallint,
    aliquota_cofins                          numeric(19,5),
    id_situacao_tributaria_ipi               smallint,
    aliquota_ipi                             numeric(19,5),
    origem_produto                           smallint,
    tipo_item                                smallint,
    descricao_porcao                         varchar(255),
    valor_energetico                         integer,
    valor_energetico_percentual              numeric(19,5),
    quantidade_carboidratos                  numeric(19,5),
    quantidade_carboidratos_percentual       numeric(19,5),
    quantidade_proteinas                     numeric(19,5),
    quantidade_proteinas_percentual          numeric(19,5),
    quantidade_gorduras_totais               numeric(19,5),
    quantidade_gorduras_totais_percentual    numeric(19,5),
    quantidade_gorduras_saturadas            numeric(19,5),
    quantidade_gorduras_saturadas_percentual numeric(19,5),
    quantidade_gorduras_trans                numeric(19,5),
    quantidade_gorduras_trans_percentual     numeric(19,5),
    quantidade_fibra_alimentar               numeric(19,5),
    quantidade_fibra_alimentar_percentual    numeric(19,5),
    quantidade_sodio                         numeric(19,5),
    quantidade_sodio_percentual              numeric(19,5),
    dias_validade                            smallint,
    receita                                  varchar,  -- Length(int.MaxValue) in the map
    informacao_adicional                     varchar,  -- Length(int.MaxValue) in the map
    codigo_importacao                        varchar(255),
    mva_interno                              numeric(19,5),
    mva_externo                              numeric(19,5),
    integrar_tablet                          boolean,
    id_loja_virtual                          integer,
    percentual_reducao_bc_icms               numeric(19,5),
    cest                                     varchar(7),
    codigo_anp                               varchar(255),
    enviar_balanca                           boolean,
    id_entidade_fornecedor                   integer,
    id_marca_produto                         smallint,
    id_unidade_medida                        smallint,
    id_hierarquia_produto                    varchar(255),
    primary key (id_produto)
);

create table produto_classificacao (
    id_produto_classificacao smallserial not null,
    id_produto               integer,
    id_classificacao         smallint,
    id_item_classificacao    smallint,
    primary key (id_produto_classificacao)
);

create table produto_insumo (
    id_produto         integer not null,
    id_produto_insumo  integer not null,
    id_variacao_insumo smallint not null,
    quantidade         numeric(19,5),
    tipo_insumo        smallint,
    permite_multiplo   boolean,
    primary key (id_produto, id_produto_insumo, id_variacao_insumo)
);

create table produto_sinonimo (
    id_produto              integer not null,
    codigo_barras           varchar(50) not null,
    id_variacao             smallint,
    sigla_unidade_logistica varchar(20),
    id_usuario_cadastro     smallint,
    data_hora_cadastro      timestamp,
    id_usuario_alteracao    smallint,
    data_hora_alteracao     timestamp,
    primary key (id_produto, codigo_barras)
);

create table produto_variacao (
    id_produto                  integer not null,
    id_variacao                 smallint not null,
    nome                        varchar(255),
    situacao                    smallint,
    id_item_tabela_variacao_a   smallint,
    id_item_tabela_variacao_b   smallint,
    referencia_interna_variacao varchar(255),
    nome_variacao_a             varchar(255),
    nome_variacao_b             varchar(255),
    estoque_critico             numeric(19,5),
    estoque_inicial             numeric(19,5),
    cod_importacao              varchar(255),
    integracao_loja_virtual     boolean,
    situacao_loja_virtual       varchar(255),  -- enum, stored by name
    id_loja_virtual             integer,
    primary key (id_produto, id_variacao)
);

create table unidade_medida (
    id_unidade_medida smallserial not null,
    sigla             varchar(20),
    nome              varchar(80),
    casas_decimais    smallint,
    unidade_primaria  boolean,
    primary key (id_unidade_medida)
);

-- ====================================================================================================
-- Comercial: tables, sectors, tabs (pre_venda), sales orders and payments, card operators
-- ====================================================================================================

create table data_pagamento_pedido_venda (
    data            timestamp not null,
    id_pedido_venda integer not null,
    primary key (data, id_pedido_venda)
);

create table grade_pedido_venda (
    id_pedido_venda                    integer not null,
    id_produto                         integer not null,
    id_variacao                        smallint not null,
    sequencia_item                     smallint not null,
    id_endereco_estoque                integer,
    quantidade                         numeric(12,3),
    quantidade_original                numeric(12,3),
    quantidade_entrega                 numeric(12,3),
    sigla_unidade_logistica            varchar(10),
    quantidade_tributavel              numeric(12,3),
    sigla_unidade_logistica_tributavel varchar(10),
    situacao_entrega                   varchar(255),  -- enum, stored by name
    valor_total_bruto                  numeric(15,2),
    valor_total_liquido                numeric(15,2),
    valor_total_tributavel             numeric(15,2),
    valor_total_descontos              numeric(15,2),
    sequencia_agrupamento              integer,
    primary key (id_pedido_venda, id_produto, id_variacao, sequencia_item)
);

create table item_pedido_venda (
    id_pedido_venda                   integer not null,
    sequencia_item                    smallint not null,
    valor_unitario                    numeric(13,3),
    observacao                        varchar(512),
    valor_unitario_com_desconto       numeric(13,3),
    valor_unitario_liquido_tributavel numeric(14,6),
    cancelado                         boolean,
    hash_md5                          varchar(32),
    codigo_pedido_cliente             varchar(255),
    codigo_item_pedido_cliente        varchar(255),
    valor_total_custos                numeric(14,6),
    percentual_desconto               numeric(11,6),
    sequencia_agrupamento             integer,
    id_produto                        integer,
    id_nop                            smallint,
    primary key (id_pedido_venda, sequencia_item)
);

create table item_pre_venda (
    id_item_pre_venda                  serial not null,
    id_produto                         integer,
    id_variacao                        smallint,
    codigo_sinonimo                    varchar(14),
    sigla_unidade_logistica_secundaria varchar(20),
    quantidade_secundaria              numeric(12,3),
    sigla_unidade_logistica            varchar(20),
    quantidade_primaria                numeric(12,3),
    valor_unitario_bruto               numeric(13,3),
    valor_unitario_liquido             numeric(13,3),
    valor_total_liquido                numeric(12,2),
    id_usuario_vendedor                smallint,
    id_usuario_desconto                smallint,
    id_motivo_desconto                 smallint,
    numero_serie                       varchar(30),
    id_promocao                        smallint,
    id_pre_venda                       integer,
    cancelado                          boolean,
    data_controle_restaurante          varchar(50),
    nome_completo_item                 varchar,  -- Length(int.MaxValue) in the map
    imprimir                           boolean,
    entregue                           boolean,
    situacao                           varchar(255),  -- enum, stored by name
    observacoes                        varchar(255),
    sequencia                          integer,
    primary key (id_item_pre_venda)
);

create table loja_virtual (
    id_loja_virtual              serial not null,
    id_filial                    smallint,
    id_tabela_preco_loja_virtual smallint,
    descricao                    varchar(200),
    url_loja_virtual             varchar(200),
    usuario_loja_virtual         varchar(100),
    senha_loja_virtual           varchar(200),
    consumer_key                 varchar(200),
    consumer_secret              varchar(200),
    primary key (id_loja_virtual)
);

create table mesa (
    id_mesa     smallserial not null,
    codigo_mesa smallint,
    descricao   varchar(100),
    cor         varchar(80),
    situacao    varchar(255),  -- enum, stored by name
    observacao  varchar(255),
    ativa       boolean,
    id_filial   smallint,
    primary key (id_mesa)
);

-- mapped by both FIN_Operadora_Cartao and PDV_Operadora_Cartao
create table operadora_cartao (
    id_operadora_cartao           smallserial not null,
    nome                          varchar(30),
    nome_rede                     varchar(20),
    tipo_transacao                smallint,
    quantidade_dias_primeiro_venc integer,
    taxa_adm_operadora            numeric(12,2),
    tipo_utilizacao               smallint,
    codigo_nota_fiscal            varchar(255),
    id_entidade                   integer,
    ativa                         boolean,
    padrao                        boolean,
    primary key (id_operadora_cartao)
);

create table pagamento_pedido_venda (
    id_pagamento_pedido_venda serial not null,
    indicador_pagamento       varchar(255),  -- enum, stored by name
    meio_pagamento            smallint,
    valor_pagamento           numeric(19,5),
    tipo_integracao           smallint,
    cnpj_credenciadora_cartao varchar(255),
    codigo_autorizacao        varchar(255),
    gerar_fatura_nf           boolean,
    data_vencimento           timestamp,
    pago                      boolean,
    id_pedido_venda           integer,
    id_operadora_cartao       smallint,
    primary key (id_pagamento_pedido_venda)
);

create table pedido_venda (
    id_pedido_venda                   serial not null,
    tipo_frete                        smallint,
    valor_frete                       numeric(12,2),
    codigo_pedido_cliente             varchar(20),
    data_previsao_entrega_inicial     timestamp,
    data_previsao_entrega_final       timestamp,
    data_previsao_faturamento         timestamp,
    observacao                        varchar(512),
    situacao                          smallint,
    data_hora_geracao                 timestamp,
    data_hora_englobamento            timestamp,
    id_englobamento                   integer,
    operacao                          smallint,
    nome_cliente_orcamento            varchar(80),
    nome_contato_cliente_orcamento    varchar(40),
    cpf_cliente_orcamento             varchar(11),
    cnpj_cliente_orcamento            varchar(14),
    ie_cliente_orcamento              varchar(14),
    logradouro_cliente_orcamento      varchar(80),
    numero_endereco_cliente_orcamento varchar(7),
    bairro_cliente_orcamento          varchar(80),
    complemento_cliente_orcamento     varchar(80),
    cep_cliente_orcamento             varchar(8),
    id_cidade_cliente_orcamento       integer,
    fone_ddd_cliente_orcamento        varchar(2),
    fone_numero_cliente_orcamento     varchar(8),
    celular_ddd_cliente_orcamento     varchar(2),
    celular_numero_cliente_orcamento  varchar(18),
    email_cliente_orcamento           varchar(80),
    data_validade_orcamento           timestamp,
    nsu                               integer,
    id_tabela_preco                   smallint,
    hash_md5                          varchar(32),
    situacao_impressao                boolean,
    situacao_cancelamento             smallint,
    motivo_cancelamento               varchar(255),
    exportado_modamix                 boolean,
    codigo_loja_virtual               integer,
    id_local_estoque                  smallint,
    origem_pedido_venda               varchar(255),  -- enum, stored by name
    codigo_integracao_umovme          varchar(255),
    cliente_consumidor_final          boolean,
    situacao_entrega                  varchar(255),  -- enum, stored by name
    id_entidade_cliente               integer,
    id_entidade_transportadora        integer,
    id_representante                  smallint,
    id_usuario_geracao                smallint,
    id_usuario_englobamento           smallint,
    id_usuario_vendedor               smallint,
    id_filial_venda                   smallint,
    id_documento_estoque              integer,
    id_loja_virtual                   integer,
    primary key (id_pedido_venda)
);

create table pedido_venda_nota_fiscal (
    id_nota_fiscal  integer not null,
    id_pedido_venda integer not null,
    primary key (id_nota_fiscal, id_pedido_venda)
);

create table pedido_venda_operacao_pdv (
    id_operacao     integer not null,
    id_pedido_venda integer not null,
    primary key (id_operacao, id_pedido_venda)
);

create table plano_de_contas (
    id_conta                      serial not null,
    descricao                     varchar(150),
    classificacao_contabil        varchar(50),
    observacao                    varchar,  -- Length(int.MaxValue) in the map
    aceita_lancamento             boolean,
    tipo_debito                   boolean,
    sequencia                     smallint,
    tipo_conta_dre                smallint,
    inativa                       boolean,
    data_hora_cadastro            timestamp,
    tipo_natureza_conta           smallint,
    indicador_conta               smallint,
    nivel                         smallint,
    codigo_conta                  varchar(255),
    codigo_conta_referenciado_rfb varchar(255),
    cnpj_estabelecimento          varchar(255),
    tipo_plano_conta              smallint,
    id_conta_pai                  integer,
    primary key (id_conta)
);

create table pre_venda (
    id_pre_venda                  serial not null,
    data_hora_cadastro            timestamp,
    data_hora_alteracao           timestamp,
    situacao                      smallint,
    nsu                           integer,
    codigo_localizador            varchar(20),
    data_hora_cancelamento        timestamp,
    data_hora_conclusao           timestamp,
    cpf_cnpj_entidade_cliente     varchar(14),
    situacao_replicacao_multiloja smallint,
    id_tabela_preco               smallint,
    nome_lugar                    varchar(100),
    entregue                      boolean,
    data_final_entrega            timestamp,
    percentual_taxa_servico       numeric(19,5),
    valor_taxa_servico            numeric(19,5),
    observacoes                   varchar(255),
    id_filial                     smallint,
    id_usuario_cadastro           smallint,
    id_entidade_cliente           integer,
    id_usuario_cancelamento       smallint,
    id_usuario_alteracao          smallint,
    id_mesa                       smallint,
    primary key (id_pre_venda)
);

create table representante (
    id_representante smallserial not null,
    nome             varchar(80),
    logradouro       varchar(80),
    endereco_numero  varchar(7),
    bairro           varchar(80),
    complemento      varchar(80),
    cep              varchar(8),
    id_cidade        integer,
    fone1_ddd        varchar(2),
    fone1_numero     varchar(8),
    celular_ddd      varchar(2),
    celular_numero   varchar(18),
    email            varchar(80),
    observacao       varchar(512),
    id_entidade      integer,
    primary key (id_representante)
);

create table setor (
    id_setor      serial not null,
    nome          varchar(100),
    ativo         boolean,
    id_impressora integer,
    id_filial     smallint,
    primary key (id_setor)
);

create table tabela_preco (
    id_tabela_preco      smallserial not null,
    nome                 varchar(40),
    percentual_desconto  numeric(5,2),
    ativo                boolean,
    id_usuario_cadastro  smallint,
    data_hora_cadastro   timestamp,
    id_usuario_alteracao smallint,
    data_hora_alteracao  timestamp,
    tipo_acrescimo       boolean,
    primary key (id_tabela_preco)
);

-- ====================================================================================================
-- Fiscal: invoices, their items and payments, tax codes
-- ====================================================================================================

create table cfop (
    id_cfop   varchar(255) not null,
    nome      varchar(40),
    descricao varchar(512),
    primary key (id_cfop)
);

create table fatura_nota_fiscal (
    id_fatura                    serial not null,
    sequencia_fatura_nota_fiscal smallint,
    data_vencimento              timestamp,
    valor                        numeric(12,2),
    id_documento_receber         integer,
    id_documento_pagar           integer,
    id_tipo_documento_financeiro smallint,
    id_centro_custo              varchar(64),
    numero_fatura                varchar(40),
    pago                         boolean,
    id_nota_fiscal               integer,
    id_conta_contabil            integer,
    id_pagamento_nota_fiscal     integer,
    primary key (id_fatura)
);

create table informacao_complementar_nota_fiscal (
    id_informacao_complementar serial not null,
    texto                      text,
    id_nota_fiscal             integer,
    primary key (id_informacao_complementar)
);

create table item_nota_fiscal (
    sequencia_item_nota_fiscal              smallint not null,
    id_nota_fiscal                          integer not null,
    id_variacao                             smallint,
    codigo_barras                           varchar(50),
    quantidade_secundaria                   numeric(12,3),
    sigla_unidade_logistica_secundaria      varchar(20),
    quantidade_primaria                     numeric(12,3),
    sigla_unidade_logistica_primaria        varchar(20),
    valor_unitario                          numeric(14,6),
    valor_unitario_tributavel               numeric(14,6),
    valor_total                             numeric(12,2),
    valor_total_liquido                     numeric(12,2),
    valor_total_desconto                    numeric(12,2),
    indicador_movimentacao                  boolean,
    valor_base_calculo_icms                 numeric(12,2),
    aliquota_icms                           numeric(5,2),
    valor_icms                              numeric(12,2),
    valor_base_calculo_icms_st              numeric(12,2),
    aliquota_icms_st                        numeric(5,2),
    valor_icms_st                           numeric(12,2),
    valor_base_calculo_ipi                  numeric(12,2),
    aliquota_ipi                            numeric(5,2),
    valor_ipi                               numeric(12,2),
    id_endereco_estoque                     integer,
    codigo_enquadramento_ipi                varchar(3),
    valor_base_calculo_pis                  numeric(12,2),
    aliquota_pis_percentual                 numeric(5,2),
    quantidade_base_calculo_pis             numeric(12,3),
    aliquota_pis_valor                      numeric(12,2),
    valor_pis                               numeric(12,2),
    valor_base_calculo_cofins               numeric(12,2),
    aliquota_cofins_percentual              numeric(5,2),
    quantidade_base_calculo_cofins          numeric(12,3),
    aliquota_cofins_valor                   numeric(12,2),
    valor_cofins                            numeric(12,2),
    id_situacao_tributaria_simples_nacional smallint,
    aliquota_icms_simples_nacional          numeric(5,2),
    valor_icms_simples_nacional             numeric(12,2),
    valor_frete                             numeric(12,2),
    valor_seguro                            numeric(12,2),
    valor_outras_despesas_acessorias        numeric(12,2),
    mva                                     numeric(5,2),
    numero_serie                            varchar(30),
    informacoes_adicionais                  varchar(500),
    cest                                    varchar(7),
    percentual_red_bc_icms                  numeric(12,3),
    pedido_codigo                           varchar(255),
    pedido_sequencia_item                   varchar(255),
    aliquota_interestadual_icms_st          numeric(19,5),
    valor_base_calculo_ii                   numeric(13,2),
    valor_despesas_aduaneiras_ii            numeric(13,2),
    valor_ii                                numeric(13,2),
    valor_iof                               numeric(13,2),
    indicador_escala                        smallint,
    cnpj_fabricante                         varchar(255),
    codigo_beneficio_fiscal                 varchar(255),
    hash_md5                                varchar(255),
    percentual_fundo_pobreza                numeric(19,5),
    valor_fundo_pobreza                     numeric(19,5),
    valor_bc_fundo_pobreza                  numeric(19,5),
    percentual_fundo_pobreza_st             numeric(19,5),
    valor_fundo_pobreza_st                  numeric(19,5),
    valor_bc_fundo_pobreza_st               numeric(19,5),
    percentual_fundo_pobreza_ret            numeric(19,5),
    valor_fundo_pobreza_ret                 numeric(19,5),
    valor_bc_fundo_pobreza_ret              numeric(19,5),
    id_produto                              integer,
    id_nop                                  smallint,
    id_situacao_tributaria_icms             smallint,
    id_situacao_tributaria_pis              smallint,
    id_situacao_tributaria_ipi              smallint,
    id_situacao_tributaria_cofins           smallint,
    primary key (sequencia_item_nota_fiscal, id_nota_fiscal)
);

create table item_nota_fiscal_declar_import (
    id_item_nota_fiscal_declar_import serial not null,
    sequencia_item_nota_fiscal        smallint,
    id_nota_fiscal                    integer,
    numero_doc_importacao             varchar(50),
    data_registro_doc                 timestamp,
    local_desembaraco                 varchar(255),
    uf_desembaraco                    varchar(255),
    data_desembaraco_adu              timestamp,
    via_transporte_inter              varchar(255),  -- enum, stored by name
    valor_afrmm                       numeric(19,5),
    tipo_intermediario                varchar(255),  -- enum, stored by name
    cnpj_adquirente                   varchar(255),
    uf_terceiro                       varchar(255),
    codigo_exportador                 varchar(255),
    primary key (id_item_nota_fiscal_declar_import)
);

create table item_nota_fiscal_declar_import_adi (
    id_item_nota_fiscal_declar_import_adi serial not null,
    id_item_nota_fiscal_declar_import     integer,
    numero_adicao                         integer,
    numero_seq_adicao                     integer,
    codigo_fab_estrangeiro                varchar(255),
    valor_desconto_di                     numeric(19,5),
    numero_draw                           integer,
    primary key (id_item_nota_fiscal_declar_import_adi)
);

create table modelo_documento_fiscal (
    id_modelo_documento_fiscal     smallserial not null,
    codigo_modelo_documento_fiscal varchar(2),
    nome                           varchar(60),
    sigla                          varchar(4),
    possui_itens                   boolean,
    permite_emissao                boolean,
    primary key (id_modelo_documento_fiscal)
);

create table nop (
    id_nop                        smallserial not null,
    codigo_nop                    varchar(6),
    nome                          varchar(40),
    ativa                         boolean,
    tipo_valoracao                smallint,
    id_cme                        smallint,
    id_situacao_tributaria_icms   smallint,
    incide_pis                    boolean,
    incide_cofins                 boolean,
    incide_ipi                    boolean,
    tipo_nop                      varchar(255),  -- enum, stored by name
    operacao_nop                  varchar(255),  -- enum, stored by name
    aliquota_pis                  numeric(5,2),
    aliquota_cofins               numeric(5,2),
    aliquota_ipi                  numeric(5,2),
    cod_nat_receita_pis           varchar(10),
    cod_nat_receita_cofins        varchar(10),
    id_cfop                       varchar(255),
    id_regra_tributacao           smallint,
    id_nop_contrapartida_externa  smallint,
    id_conta                      integer,
    id_situacao_tributaria_pis    smallint,
    id_situacao_tributaria_cofins smallint,
    id_situacao_tributaria_ipi    smallint,
    primary key (id_nop)
);

create table nota_fiscal (
    id_nota_fiscal                        serial not null,
    operacao                              varchar(255),  -- enum, stored by name
    indicacao_emitente                    smallint,
    id_modelo_documento_fiscal            smallint,
    id_situacao_documento_fiscal          smallint,
    numero_documento_fiscal               integer,
    data_hora_emissao                     timestamp,
    data_entrada_saida                    timestamp,
    valor_total                           numeric(12,2),
    valor_total_desconto                  numeric(12,2),
    valor_total_itens                     numeric(12,2),
    tipo_frete                            smallint,
    valor_frete                           numeric(12,2),
    valor_seguro                          numeric(12,2),
    valor_despesas_acessorias             numeric(12,2),
    valor_base_calculo_icms               numeric(12,2),
    valor_icms                            numeric(12,2),
    valor_base_calculo_icms_st            numeric(12,2),
    valor_icms_st                         numeric(12,2),
    valor_ipi                             numeric(12,2),
    data_hora_cancelamento                timestamp,
    nsu                                   integer,
    descricao_nop                         varchar(60),
    logradouro                            varchar(80),
    numero_endereco                       varchar(60),
    complemento                           varchar(60),
    bairro                                varchar(80),
    cep                                   varchar(8),
    id_cidade                             integer,
    fone_ddd                              varchar(3),
    fone_numero                           varchar(10),
    quantidade                            smallint,
    especie                               varchar(60),
    marca                                 varchar(60),
    numero                                varchar(60),
    peso_bruto                            numeric(9,3),
    peso_liquido                          numeric(9,3),
    placa_veiculo                         varchar(8),
    uf_placa_veiculo                      varchar(2),
    id_local_estoque                      smallint,
    id_nfe_unife                          integer,
    id_lote_unife                         integer,
    protocolo_autorizacao_nfe             varchar(15),
    protocolo_cancelamento_nfe            varchar(15),
    status_nfe                            varchar(255),  -- enum, stored by name
    motivo_cancelamento                   varchar(40),
    serie_documento_fiscal_terceiros      varchar(4),
    subserie_documento_fiscal_terceiros   varchar(3),
    id_nop_cabecalho                      smallint,
    id_situacao_tributaria_icms_cabecalho smallint,
    chave_documento_fiscal                varchar(47),
    chave_documento_fiscal_referencia     varchar(47),
    tipo_conhecimento_transporte          smallint,
    tipo_pagamento                        smallint,
    situacao_registro                     smallint,
    situacao_replicacao_multiloja         smallint,
    tipo_emissao                          smallint,
    nfe_cod_motivo                        varchar(50),
    nfe_motivo                            varchar(255),
    id_grs_nfe                            integer,
    texto_carta_correcao                  varchar(1000),
    id_operacao_pdv                       integer,
    id_pedido_venda                       integer,
    id_devolucao_venda                    integer,
    id_ordem_servico                      integer,
    id_comanda                            integer,
    id_consignacao_venda                  integer,
    consumidor_final                      boolean,
    tipo_origem_emissao                   smallint,
    gerar_integracao_financeiro           boolean,
    hash_md5                              varchar(255),
    indicador_presenca                    smallint,
    tipo_nota_fiscal                      smallint,
    referenciada_ecf_modelo_documento     varchar(2),
    referenciada_ecf_numero_sequencial    integer,
    referenciada_ecf_coo_cupom            integer,
    referenciada_nfp_modelo_documento     varchar(2),
    referenciada_nfp_cnpj_cpf             varchar(14),
    referenciada_nfp_ie                   varchar(15),
    referenciada_nfp_serie                integer,
    referenciada_nfp_codigo_uf            integer,
    referenciada_nfp_numero_nf            integer,
    referenciada_nfp_data_emissao         timestamp,
    id_serie_documento_fiscal             smallint,
    id_usuario_emissao                    smallint,
    id_usuario_vendedor                   smallint,
    id_usuario_cancelamento               smallint,
    id_filial                             smallint,
    id_entidade                           integer,
    id_entidade_transportadora            integer,
    id_tabela_preco                       smallint,
    primary key (id_nota_fiscal)
);

create table pagamento_nota_fiscal (
    id_pagamento_nota_fiscal  serial not null,
    id_nota_fiscal            integer,
    id_operadora_cartao       smallint,
    indicador_pagamento       varchar(255),  -- enum, stored by name
    meio_pagamento            varchar(255),  -- enum, stored by name
    valor_pagamento           numeric(19,5),
    tipo_integracao           smallint,
    cnpj_credenciadora_cartao varchar(255),
    codigo_autorizacao        varchar(255),
    primary key (id_pagamento_nota_fiscal)
);

create table regra_tributacao (
    id_regra_tributacao smallserial not null,
    nome                varchar(40),
    primary key (id_regra_tributacao)
);

create table serie_documento_fiscal (
    id_serie_documento_fiscal     smallserial not null,
    cnpj                          varchar(14),
    id_modelo_documento_fiscal    smallint,
    codigo_serie_documento_fiscal varchar(3),
    sequencia                     integer,
    nsu                           integer,
    id_modelo_formulario          smallint,
    informacao_complementar       varchar(512),
    inativo                       boolean,
    primary key (id_serie_documento_fiscal)
);

create table situacao_tributaria_cofins (
    id_situacao_tributaria_cofins     smallint not null,
    codigo_situacao_tributaria_cofins varchar(3),
    nome                              varchar(120),
    primary key (id_situacao_tributaria_cofins)
);

create table situacao_tributaria_icms (
    id_situacao_tributaria_icms smallint not null,
    codigo_situacao_tributaria  varchar(2),
    nome                        varchar(60),
    primary key (id_situacao_tributaria_icms)
);

create table situacao_tributaria_ipi (
    id_situacao_tributaria_ipi     smallint not null,
    codigo_situacao_tributaria_ipi varchar(3),
    nome                           varchar(120),
    primary key (id_situacao_tributaria_ipi)
);

create table situacao_tributaria_pis (
    id_situacao_tributaria_pis     smallint not null,
    codigo_situacao_tributaria_pis varchar(3),
    nome                           varchar(120),
    primary key (id_situacao_tributaria_pis)
);

-- ====================================================================================================
-- Cadastros e relatórios: customers of a company, point-of-sale groups, report parameters
-- ====================================================================================================

create table cliente (
    id_cliente serial not null,
    nome       varchar(80),
    bairro     varchar(80),
    id_empresa smallint,
    primary key (id_cliente)
);

create table ponto_venda_grupo (
    id_ponto_venda_grupo serial not null,
    descricao            varchar(80),
    primary key (id_ponto_venda_grupo)
);

create table parametros_relatorio (
    id_parametros_relatorio serial not null,
    primary key (id_parametros_relatorio)
);

-- the chosen ids of ParametrosRelatorio.Filiais and .PontosVenda
create table parametros_relatorio_filial (
    id_parametros_relatorio integer,
    id_filial               integer
);

create table parametros_relatorio_ponto_venda (
    id_parametros_relatorio integer,
    id_ponto_venda_grupo    integer
);

-- ====================================================================================================
-- Serial keys start at 1000, so seeded rows can take small ids without clashing
-- ====================================================================================================

do $$
declare
    seq text;
begin
    for seq in select pg_get_serial_sequence(quote_ident(table_name), column_name)
                 from information_schema.columns
                where table_schema = current_schema() and column_default like 'nextval(%'
    loop
        execute 'alter sequence ' || seq || ' restart with 1000';
    end loop;
end $$;
